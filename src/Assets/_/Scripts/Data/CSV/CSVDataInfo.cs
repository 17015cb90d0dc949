/*
 * Loads the game's CSV tables once through CSVReader and serves them from one shared instance
 * reached via GetInstance. inIt must run before anything else is read. It loads the score rules,
 * the normal and boss level and map tables, and the text table, then makes the normal tables
 * active. readNoramlData and readBossData only change which already-loaded list LvlInfo and
 * MapMode point at, so switching modes does no file access. setTempMap then copies one numbered
 * element column of the active map table into TempMapModeEle, one string per map row.
 */
using UnityEngine;
using System.Collections.Generic;
public class CSVDataInfo{
	//单例初始化
	private CSVDataInfo(){}
	/// <summary>
	/// Holds the single instance; it stays null until GetInstance is first read.
	/// </summary>
	private static CSVDataInfo cSVDataInfo = null;
	
	
	/// <summary>
	/// Score rules from Map/scoreRule. They are loaded once in loadDateFormCSV and are not affected
	/// by the normal/boss switch.
	/// </summary>
	private List<ScoreRule> removeScores;
	/// <summary>
	/// The active level table. It always refers to lvlInfo_normal or lvlInfo_boss itself, never to
	/// a separate copy, so edits through it change that stored table.
	/// </summary>
	private List<LvlInfo> lvlInfo;
	/// <summary>
	/// The active map table, switched together with lvlInfo so the two always come from the same
	/// set.
	/// </summary>
	private List<Map_Mode> map_mode;
	/// <summary>
	/// One column of the active map table, built by setTempMap. After its first creation it is
	/// cleared and refilled rather than replaced, so a reference taken earlier through
	/// TempMapModeEle sees every later rebuild.
	/// </summary>
	private List<string> tempMapModeEle;
	/// <summary>
	/// Full rows of Text/textInfo, kept so that index k of textInfosLanguage matches row k here.
	/// </summary>
	private List<TextInfo> textInfos;
	/// <summary>
	/// The Chinese column of textInfos in row order. Its null state also serves as the load-once
	/// flag for loadTextInfo.
	/// </summary>
	private List<string> textInfosLanguage;
	//非外部存储表格
	private List<Map_Mode> map_mode_normal;
	private List<LvlInfo> lvlInfo_normal;
	
	/// <summary>
	/// The boss set is loaded alongside the normal one. Until inIt runs, these lists are null.
	/// </summary>
	private List<Map_Mode> map_mode_boss;
	private List<LvlInfo> lvlInfo_boss;
	
	//对外接口在这里
	public static CSVDataInfo GetInstance{
		get{
			if(cSVDataInfo == null){
				cSVDataInfo = new CSVDataInfo();
			}
			return cSVDataInfo;
		}
	}
	/// <summary>
	/// This getter and the ones below return the stored lists themselves, so any change a caller
	/// makes is seen by every other reader.
	/// </summary>
	public List<ScoreRule> RemoveScores{
		get{
			return removeScores;
		}
	}
	public List<LvlInfo> LvlInfo{
		get{
			return lvlInfo;
		}
	}
	public List<Map_Mode> MapMode{
		get{
			return map_mode;
		}
	}
	/// <summary>
	/// Null until the first setTempMap call, and afterwards always the same list object.
	/// </summary>
	public List<string> TempMapModeEle{
		get{
			return tempMapModeEle;
		}
	}
	/// <summary>
	/// Null until loadTextInfo runs. Entry k is the Chinese text of row k of Text/textInfo.
	/// </summary>
	public List<string> TextInfosLanguage {
		get {
			return textInfosLanguage;
		}
	}
	
	/// <summary>
	/// Ensures inIt reads the CSV files at most once per instance.
	/// </summary>
	bool  isInited = false;
	
	/// <summary>
	/// Records which set is active: 0 before loading, 1 for normal, 2 for boss. The swap methods
	/// use it to return early when the requested set is already active.
	/// </summary>
	private int dataType = 0;
	/// <summary>
	/// Repeated calls return at once. The flag is set before loading starts, so if a load throws,
	/// later calls will not retry it.
	/// </summary>
	public void inIt(){
		if(isInited){
			return;
		}
		isInited = true;
		loadDateFormCSV();
		
	}
	/// <summary>
	/// Reads every table up front so later mode switches only swap references. readNoramlData must
	/// run after the loads because it copies the normal list references. Since dataType is still 0
	/// here, that first call always takes effect and leaves normal mode active.
	/// </summary>
	void loadDateFormCSV(){
		removeScores = CSVReader.LoadCSV<ScoreRule>("Map/scoreRule");
		lvlInfo_normal = CSVReader.LoadCSV<LvlInfo>("Map/LvlInfo");
		map_mode_normal = CSVReader.LoadCSV<Map_Mode>("Map/map_mode");
		
		lvlInfo_boss = CSVReader.LoadCSV<LvlInfo>("Map/LvlInfo_boss");
		map_mode_boss = CSVReader.LoadCSV<Map_Mode>("Map/map_mode_boss");
		
		
		readNoramlData();
		loadTextInfo();
	}
	
	/// <summary>
	/// Makes the normal tables active by reference. A TempMapModeEle built before the switch still
	/// holds the previous table's column until setTempMap is called again.
	/// </summary>
	public void readNoramlData(){
		if(dataType == 1){
			return;
		}
		dataType = 1;
		lvlInfo = lvlInfo_normal;
		map_mode = map_mode_normal;
	}
	
	/// <summary>
	/// Boss counterpart of readNoramlData. Called before inIt, it sets LvlInfo and MapMode to the
	/// still-null boss lists and records dataType 2. A later readBossData then returns early, but
	/// inIt's own readNoramlData still switches to normal.
	/// </summary>
	public void readBossData(){
		if(dataType == 2){
			return;
		}
		dataType = 2;
		lvlInfo = lvlInfo_boss;
		map_mode = map_mode_boss;
	}
	
	/// <summary>
	/// Loads Text/textInfo only once; inIt calls it too, so a later call returns immediately. For
	/// example, a table with 3 rows yields textInfosLanguage with 3 Chinese strings in row order.
	/// </summary>
	public void loadTextInfo(){
		if(textInfosLanguage != null){
			return;
		}
		// textInfos is replaced only here, and only on the first successful pass, because
		// textInfosLanguage is assigned right after.
		textInfos = CSVReader.LoadCSV<TextInfo>("Text/textInfo");
		int num = textInfos.Count;
		textInfosLanguage = new List<string>();
		for(int i = 0; i < num;i++) {
			textInfosLanguage.Add(textInfos[i].Chinese);
		}
	}
	
	/// <summary>
	/// Rebuilds TempMapModeEle from column element{level} of whichever map table is active.
	/// map_mode.Count is read before the switch, so inIt must have run, and the mode should be
	/// chosen before this call.
	/// </summary>
	public void setTempMap(int level) {
		// Reusing the existing list keeps references handed out earlier valid; the clear is what
		// lets every case below simply append.
		if(tempMapModeEle == null){
			tempMapModeEle = new List<string>();
		} else {
			tempMapModeEle.Clear();
		}
		// The row count is read once and shared by every case, so each result has exactly this
		// many entries when the level matches a case.
		int num = map_mode.Count;
		// The level number picks the column directly. For example, level 7 with 20 map rows
		// appends element7 of rows 0 through 19 in order, giving 20 strings where entry k belongs
		// to row k.
		switch (level){
			case 1:
				if(tempMapModeEle == null){
					tempMapModeEle = new List<string>();
				}
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element1);
				}
				break;
			case 2:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element2);
				}
				break;
			case 3:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element3);
				}
				break;
			case 4:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element4);
				}
				break;
			case 5:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element5);
				}
				break;
			case 6:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element6);
				}
				break;
			case 7:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element7);
				}
				break;
			case 8:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element8);
				}
				break;
			case 9:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element9);
				}
				break;
			case 10:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element10);
				}
				break;
			case 11:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element11);
				}
				break;
			case 12:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element12);
				}
				break;
			case 13:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element13);
				}
			break;
			case 14:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element14);
				}
				break;		
			case 15:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element15);
				}
				break;
			case 16:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element16);
				}
				break;
			case 17:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element17);
				}
				break;
			case 18:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element18);
				}
				break;
			case 19:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element19);
				}
				break;
			case 20:
				for(int i = 0 ; i < num ; i++){
					tempMapModeEle.Add(map_mode[i].element20);
				}
				break;
			
		// From here on the cases follow the same pattern; only the field suffix changes, and it
		// must equal the case label.
		case 21:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element21);
			}
			break;
		case 22:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element22);
			}
			break;
		
		case 23:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element23);
			}
		break;
		case 24:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element24);
			}
			break;		
		case 25:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element25);
			}
			break;
		case 26:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element26);
			}
			break;
		case 27:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element27);
			}
			break;
		case 28:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element28);
			}
			break;
		case 29:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element29);
			}
			break;
		case 30:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element30);
			}
			break;	
			
		case 31:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element31);
			}
			break;
		case 32:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element32);
			}
			break;
		
		case 33:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element33);
			}
		break;
		case 34:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element34);
			}
			break;		
		case 35:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element35);
			}
			break;
		case 36:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element36);
			}
			break;
		case 37:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element37);
			}
			break;
		case 38:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element38);
			}
			break;
		case 39:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element39);
			}
			break;
		case 40:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element40);
			}
			break;	
			
			
			case 41:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element41);
			}
			break;
		case 42:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element42);
			}
			break;
		
		case 43:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element43);
			}
		break;
		case 44:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element44);
			}
			break;		
		case 45:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element45);
			}
			break;
		case 46:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element46);
			}
			break;
		case 47:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element47);
			}
			break;
		case 48:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element48);
			}
			break;
		case 49:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element49);
			}
			break;
		case 50:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element50);
			}
			break;					
			case 51:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element51);
			}
			break;
		case 52:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element52);
			}
			break;
		
		case 53:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element53);
			}
		break;
		case 54:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element54);
			}
			break;		
		case 55:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element55);
			}
			break;
		case 56:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element56);
			}
			break;
		case 57:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element57);
			}
			break;
		case 58:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element58);
			}
			break;
		case 59:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element59);
			}
			break;
		case 60:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element60);
			}
			break;	
		
		
		// For example, level 61 on a 12-row boss map table yields 12 entries from element61 of the
		// boss rows, because map_mode points at the boss list after readBossData.
		case 61:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element61);
			}
			break;
		case 62:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element62);
			}
			break;
		
		case 63:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element63);
			}
		break;
		case 64:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element64);
			}
			break;		
		case 65:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element65);
			}
			break;
		case 66:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element66);
			}
			break;
		case 67:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element67);
			}
			break;
		case 68:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element68);
			}
			break;
		case 69:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element69);
			}
			break;
		case 70:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element70);
			}
			break;		
		
		case 71:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element71);
			}
			break;
		case 72:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element72);
			}
			break;
		
		case 73:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element73);
			}
		break;
		case 74:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element74);
			}
			break;		
		case 75:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element75);
			}
			break;
		case 76:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element76);
			}
			break;
		case 77:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element77);
			}
			break;
		case 78:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element78);
			}
			break;
		case 79:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element79);
			}
			break;
		case 80:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element80);
			}
			break;	
		
		
		case 81:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element81);
			}
			break;
		case 82:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element82);
			}
			break;
		
		case 83:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element83);
			}
		break;
		case 84:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element84);
			}
			break;		
		case 85:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element85);
			}
			break;
		case 86:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element86);
			}
			break;
		case 87:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element87);
			}
			break;
		case 88:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element88);
			}
			break;
		case 89:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element89);
			}
			break;
		case 90:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element90);
			}
			break;	
		
		
		
		case 91:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element91);
			}
			break;
		case 92:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element92);
			}
			break;
		
		case 93:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element93);
			}
		break;
		case 94:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element94);
			}
			break;		
		case 95:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element95);
			}
			break;
		case 96:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element96);
			}
			break;
		case 97:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element97);
			}
			break;
		case 98:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element98);
			}
			break;
		case 99:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element99);
			}
			break;
		case 100:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element100);
			}
			break;	
		
		
		
		
		
		
		
		// Case labels and field names must stay in step: level 101 reads element101. A mismatch
		// silently fills the list from the wrong column.
		case 101:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element101);
			}
			break;
		case 102:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element102);
			}
			break;
		
		case 103:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element103);
			}
		break;
		case 104:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element104);
			}
			break;		
		case 105:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element105);
			}
			break;
		case 106:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element106);
			}
			break;
		case 107:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element107);
			}
			break;
		case 108:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element108);
			}
			break;
		case 109:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element109);
			}
			break;
		case 110:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element110);
			}
			break;	
		
		
		case 111:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element111);
			}
			break;
		case 112:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element112);
			}
			break;
		
		case 113:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element113);
			}
		break;
		case 114:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element114);
			}
			break;		
		case 115:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element115);
			}
			break;
		case 116:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element116);
			}
			break;
		case 117:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element117);
			}
			break;
		case 118:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element118);
			}
			break;
		case 119:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element119);
			}
			break;
		case 120:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element120);
			}
			break;	
		
		
		
		case 121:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element121);
			}
			break;
		case 122:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element122);
			}
			break;
		
		case 123:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element123);
			}
		break;
		case 124:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element124);
			}
			break;		
		case 125:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element125);
			}
			break;
		case 126:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element126);
			}
			break;
		case 127:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element127);
			}
			break;
		case 128:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element128);
			}
			break;
		case 129:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element129);
			}
			break;
		case 130:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element130);
			}
			break;	
		
		
		case 131:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element131);
			}
			break;
		case 132:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element132);
			}
			break;
		
		case 133:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element133);
			}
		break;
		case 134:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element134);
			}
			break;		
		case 135:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element135);
			}
			break;
		case 136:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element136);
			}
			break;
		case 137:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element137);
			}
			break;
		case 138:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element138);
			}
			break;
		case 139:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element139);
			}
			break;
		case 140:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element140);
			}
			break;	
			
			
		case 141:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element141);
			}
			break;
		case 142:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element142);
			}
			break;
		
		case 143:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element143);
			}
		break;
		case 144:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element144);
			}
			break;		
		case 145:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element145);
			}
			break;
		case 146:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element146);
			}
			break;
		case 147:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element147);
			}
			break;
		case 148:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element148);
			}
			break;
		case 149:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element149);
			}
			break;
		case 150:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element150);
			}
			break;	
			
			
			// This is the highest numbered case. Supporting a larger level needs a matching
			// element field on Map_Mode and a new case here.
			case 151:
			for(int i = 0 ; i < num ; i++){
				tempMapModeEle.Add(map_mode[i].element151);
			}
			break;
		
			// Any level outside 1 to 151, including 0 and negatives, ends here. Because of the
			// clear above, TempMapModeEle is then left empty, not null.
			default:
				Debug.Log("no more level!");
				break;
		}
	}
}
