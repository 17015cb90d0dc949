/*
 * Turns the active level's colour weights into random piece colours, and maps colours, match sizes
 * and random choices to special-piece index values held by SpecialDataInfo. The class is shared
 * through GetInstance. setRandomNumber reads CSVDataInfo.LvlInfo, so CSVDataInfo.inIt and the
 * choice of normal or boss data must come first. lastRand carries over between calls so the same
 * colour is not returned twice in a row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CalData
{

    private static CalData calData;
    public int i, j;
    
    
    /// <summary>
    /// Captures the shared CSVDataInfo instance. LvlInfo is read anew on each call, so a
    /// normal/boss switch is picked up without rebuilding this class.
    /// </summary>
    private CSVDataInfo CSVDataInfo = CSVDataInfo.GetInstance;
    private SpecialDataInfo spet = SpecialDataInfo.GetInstance;
    /// <summary>
    /// Starts at 0, which no colour number uses, so the first draw never needs a redraw.
    /// </summary>
    private int lastRand;
    
    private CalData()
    {
    }

    public static CalData GetInstance
    {
        get
        {
            if (calData == null)
            {
                calData = new CalData();
            }
            return calData;
        }
    }
    
    
    public void inIt_i_j(int m,int n){
    	this.i = m;
    	this.j = n;
    }
	
	/// <summary>
	/// level is a zero-based row index into the active LvlInfo table. Weights are treated as
	/// fractions of 1 and summed into cumulative thresholds, then scaled by 100 against a draw in
	/// 0..99. For example, with Red 0.3 and Orange 0.2 the thresholds are 30 and 50; a draw of 42
	/// fails the first test and passes the second, giving 2.
	/// </summary>
	public int setRandomNumber(int level){
		
		
		//			 1		2		3		4		5		6
		// "Red","Orange","Yellow","Green","Cyan","Blue"		
	
		//在这儿随机的时候就需要从csv里面读取概率
		float[] levelRandom = new float[6];
		levelRandom[0] = CSVDataInfo.LvlInfo[level].Red;
		levelRandom[1] = levelRandom[0] + CSVDataInfo.LvlInfo[level].Orange;
		levelRandom[2] = levelRandom[1] + CSVDataInfo.LvlInfo[level].Yellow;
		levelRandom[3] = levelRandom[2] + CSVDataInfo.LvlInfo[level].Green;
		levelRandom[4] = levelRandom[3] + CSVDataInfo.LvlInfo[level].Cyan;
		levelRandom[5] = levelRandom[4] + CSVDataInfo.LvlInfo[level].Blue;
		
		int scaleBy = 100;
		int ran = UnityEngine.Random.Range(0,scaleBy);

		int cur_Rand = 1;
		// If the draw lies at or past the last threshold, as when the weights sum below 1, no
		// branch matches and the pick stays 1.
		if(ran < levelRandom[0] * scaleBy){
			cur_Rand = 1;
		} else if(ran < levelRandom[1] * scaleBy){
			cur_Rand = 2;
		} else if(ran < levelRandom[2] * scaleBy){
			cur_Rand = 3;
		} else if(ran < levelRandom[3] * scaleBy){
			cur_Rand = 4;
		} else if(ran < levelRandom[4] * scaleBy){
			cur_Rand = 5;
		} else if(ran < levelRandom[5] * scaleBy){
			cur_Rand = 6;
		}
		
		//避免过于相同
		while(lastRand == cur_Rand){
			// Draws again until the pick differs from the previous one. A draw that matches no
			// threshold keeps the repeated value, so the loop simply tries again.
			ran = UnityEngine.Random.Range(0,scaleBy);
			if(ran < levelRandom[0] * scaleBy){
				cur_Rand = 1;
			} else if(ran < levelRandom[1] * scaleBy){
				cur_Rand = 2;
			} else if(ran < levelRandom[2] * scaleBy){
				cur_Rand = 3;
			} else if(ran < levelRandom[3] * scaleBy){
				cur_Rand = 4;
			} else if(ran < levelRandom[4] * scaleBy){
				cur_Rand = 5;
			} else if(ran < levelRandom[5] * scaleBy){
				cur_Rand = 6;
			}
		}
		lastRand = cur_Rand;
		return cur_Rand;
		
	}
	
	

	public Color getColor(string tag_){
		switch(tag_){

		case "Red":
			return Color.red;

			
		case "Orange":
			return Color.white;	//用白色替代橙色
			
		case "Yellow":
			return Color.yellow;
			
		case "Green":
			return Color.green;
			
		case "Cyan":
			return Color.cyan;
			
		case "Blue":
			return Color.blue;
			
		default:
			return Color.white;
		}
	}
	
	/// <summary>
	/// r uses the colour numbering of setRandomNumber, 1 to 6. type_ picks the horizontal, vertical
	/// or Exp family. An r outside 1 to 6, or a type_ matching none of the three, returns 1.
	/// </summary>
	public int setRandomHVExp(int type_ , int r ){//type--rand_H_index,rand_V_index,rand_Exp_index
		int index = 1;
		if(type_ == spet.rand_H_index){
			if(r == 1){
				index = (spet.red_H_index);
			}else if(r == 2){
				index = (spet.orange_H_index);
			}else if(r == 3){
				index = (spet.yellow_H_index);
			}else if(r == 4){
				index = (spet.green_H_index);
			}else if(r == 5){
				index = (spet.cyan_H_index);
			}else if(r == 6){
				index = (spet.blue_H_index);
			}
			
		}else if(type_ == spet.rand_V_index){
			if(r == 1){
				index = (spet.red_V_index);
			}else if(r == 2){
				index = (spet.orange_V_index);
			}else if(r == 3){
				index = (spet.yellow_V_index);
			}else if(r == 4){
				index = (spet.green_V_index);
			}else if(r == 5){
				index = (spet.cyan_V_index);
			}else if(r == 6){
				index = (spet.blue_V_index);
			}
			
			
		}else if(type_ == spet.rand_Exp_index){
			if(r == 1){
				index = (spet.red_Exp_index);
			}else if(r == 2){
				index = (spet.orange_Exp_index);
			}else if(r == 3){
				index = (spet.yellow_Exp_index);
			}else if(r == 4){
				index = (spet.green_Exp_index);
			}else if(r == 5){
				index = (spet.cyan_Exp_index);
			}else if(r == 6){
				index = (spet.blue_Exp_index);
			}
		}
		
		
		return index;
	}


	/// <summary>
	/// Maps a colour number to its door index. Any r outside 1 to 6 is logged and falls back to the
	/// red door.
	/// </summary>
	public int setRandomPassWordDoor(int r){
		if(r == 1){
			return (spet.passWordDoor_red_index);
		}else if(r == 2){
			return (spet.passWordDoor_orange_index);
		}else if(r == 3){
			return (spet.passWordDoor_yellow_index);
		}else if(r == 4){
			return (spet.passWordDoor_green_index);
		}else if(r == 5){
			return (spet.passWordDoor_cyan_index);
		}else if(r == 6){
			return (spet.passWordDoor_blue_index);
		}else {
			Debug.Log("error !" );
		}
		
		return (spet.passWordDoor_red_index);
	}
	
	/// <summary>
	/// A count below 4 returns 1. A count of exactly 4 gives the colour's H index when isHengXiao
	/// is true, otherwise its V index, so "Green" with false gives green_V_index. A count of 5 or
	/// more gives the colour's Exp index when isTurningFive is true, otherwise jewel_index. An
	/// unknown tag leaves 1.
	/// </summary>
	public int getType(int count, string tag_, bool isHengXiao, bool isTurningFive)
	{
	
		//4~5连通会使宝石消失 ==> 生成炸弹和特殊道具
		int type = 1;
		if (count == 4)
		{
			switch (tag_)
			{
				case "Red":
				if(isHengXiao){
					type = spet.red_H_index;
				}else {
					type = spet.red_V_index;
				}
					break;
				case "Orange":
					if(isHengXiao){
						type = spet.orange_H_index;
					}else {
						type = spet.orange_V_index;
					}
					break;
				case "Yellow":
					if(isHengXiao){
						type = (spet.yellow_H_index);
					}else {
						type = (spet.yellow_V_index);
					}
					break;
				case "Green":
					if(isHengXiao){
						type = (spet.green_H_index);
					}else {
						type = (spet.green_V_index);
					}
					break;

				case "Cyan":
					if(isHengXiao){
						type = (spet.cyan_H_index);
					}else {
						type = (spet.cyan_V_index);
					}
					break;
				case "Blue":
					if(isHengXiao){
						type = (spet.blue_H_index);
					}else {
						type = (spet.blue_V_index);
					}
					break;
			}

		}
		else if (count >= 5)
		{
			if(isTurningFive){
				switch(tag_){
				case "Red":
					type = (spet.red_Exp_index);
					break;
					
				case "Orange":
					type = (spet.orange_Exp_index);
					break;
					
				case "Yellow":
					type = (spet.yellow_Exp_index);
					break;
					
				case "Green":
					type = (spet.green_Exp_index);
					break;
					
				case "Cyan":
					type = (spet.cyan_Exp_index);
					break;
					
				case "Blue":
					type = (spet.blue_Exp_index);
					
					break;
				case "Jewel":
					type = (spet.jewel_index);
					break;
					default:
					break;
				}
			}else {
				type = (spet.jewel_index);
			}
		
		}
		return type;
	}
	
	
	/// <summary>
	/// Changes the given list in place and returns that same list. Values already present are
	/// skipped, so adding 3 to [1,3] leaves [1,3].
	/// </summary>
	public List<int> addIndexList(List<int> list , int i){

		if(!list.Contains(i)){
			list.Add(i);
		}
		return list;
	
	}
	
	/// <summary>
	/// Sorts the given list in place in ascending order and returns it; a null input returns null.
	/// </summary>
	public List<int> sort(List<int> s){  
        
        if (s == null)
            return null;
        s.Sort(); 
        return s;
    }
	
	

}
