/*
 * Game-wide enumerations covering connection state and request kinds, account, gender and task
 * categories, board effects and swap combinations, tool and item keys, server opcodes, payment
 * types and string composition categories. They hold only named values with no logic.
 */
using UnityEngine;

public enum ConnectResult{
	NULL=0,
	CONNECTING=1,
	ERROR=2,
	SCUCCESSFUL=3,
}

public enum ConnectType{
	CONNECT=0,
	SIGN=1,
	CODE=2,
	TASK=3,
	TASKTODAY=4,
	ANNOUNCEMENT=5,
}

public enum DCAccountType{
	DC_Anonymous=0,
	DC_Registered=1,
	DC_SianWeibo=2,
	DC_QQ=3,
	DC_TencentWeibo=4,
	DC_ND91=5,
	DC_Type1=6,
	DC_Type2=7,
	DC_Type3=8,
	DC_Type4=9,
	DC_Type5=10,
	DC_Type6=11,
	DC_Type7=12,
	DC_Type8=13,
	DC_Type9=14,
	DC_Type10=15,
}

public enum DCGender{
	DC_UNKNOWN=0,
	DC_MALE=1,
	DC_FEMALE=2,
}

public enum DCReportMode{
	/// <summary>
	/// Numbering starts at 1, so a default-initialised field of this type (0) matches no named
	/// member.
	/// </summary>
	DC_DEFAULT=1,
	DC_AFTER_LOGIN=2,
}

public enum DCTaskType{
	DC_GuideLine=1,
	DC_MainLine=2,
	DC_BranchLine=3,
	DC_Daily=4,
	DC_Activity=5,
	DC_Other=6,
}

public enum Effect{
	/// <summary>
	/// Defualt and Normal share the value 0, so they compare equal.
	/// </summary>
	Defualt=0,
	Normal=0,
	ReMoveElementH=1,
	ReMoveElementV=2,
	ExplodeElement=3,
	RemoveOnekindElement=4,
	WoodenCrated1=5,
	WoodenCrated2=6,
	WoodenCrated3=7,
	Viruses=8,
	PassWordDoorBody=9,
	PassWordDoor=10,
}

public enum ExchangeState{
	NULL=0,
	HVHV=1,
	HVEXP=2,
	HVREMOVE=3,
	EXPEXP=4,
	EXPREMOVE=5,
	REMOVEREMOVE=6,
	REMOVE=7,
	H=8,
	V=9,
	EXP=10,
	JEWEL=11,
}

public enum FrozenCountType{
	DEFAULT=0,
	FROZEN1=1,
	FROZEN2=2,
	FROZEN3=3,
}

public enum HV{
	NULL=0,
	H=1,
	V=2,
}

public enum JumpState{
	None=0,
	Jump=1,
}

public enum KeyType{
	TOOLS_SHUAXIN=0,
	TOOLS_CHUIZI=1,
	TOOLS_JIAOHUAN=2,
	TOOLS_HENGSHU=3,
	TOOLS_JEWEL=4,
	MONEY=5,
	ENERGY=6,
	ENERGY_INFINITE=7,
	LoseTime=8,
	LoseStep=9,
}

public enum OpCodeServerEnum{
	/// <summary>
	/// Each send code is paired with a receive code one higher, e.g. SGIN_SEND 104 with
	/// SGIN_RECEIVE 105.
	/// </summary>
	SGIN_SEND=104,
	SGIN_RECEIVE=105,
	CODE_SEND=106,
	CODE_RECEIVE=107,
	TASK_SEND=112,
	TASK_RECEIVE=113,
	TASKTODAY_SEND=114,
	TASKTODAY_RECEIVE=115,
	ANNOUNCEMENT_SEND=116,
	ANNOUNCEMENT_RECEIVE=117,
}

public enum PAYTYPE{
	/// <summary>
	/// -1 marks no payment, which leaves 0 for the first payment type.
	/// </summary>
	PAY_NOPAY=-1,
	PAY_MEIMEI=0,
	PAY_LIANTONG=1,
	PAY_DIANXIN=2,
}

public enum StringType{
	LOW=0,
	UP=1,
	NUMBER=2,
	SPECIAL=3,
	/// <summary>
	/// Combined categories are numbered in sequence, not as bit flags: LOW_UP is 4, not LOW|UP (0|1
	/// = 1).
	/// </summary>
	LOW_UP=4,
	LOW_NUMBER=5,
	UP_NUMBER=6,
	LOW_UP_NUMBER=7,
	LOW_UP_NUMBER_SPECIAL=8,
}

public enum ToolsType{
	NULL=0,
	CHANGER_JEWEL=1,
	CHANGE_EXP=2,
	SETMISS_OBS=3,
	SET_REFRESH=4,
	CHANGE_HV=5,
	EXCHANGE_TWO=6,
}
