/*
 * Collects horizontal and vertical candidate positions. changeHV hides every bubble, then shows a
 * looping bubble at each position in the chosen list. Bubbles are instantiated only as needed and
 * reused afterwards. over clears both lists and hides the center effect, which is created only by
 * setCenter, so setCenter must have run before over.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeHV : MonoBehaviour {

	public QiPao qipao;
	public GameObject eff_toolsHV;
	GameObject eff;
	
	List<QiPao> qipao_list=new List<QiPao>();
	List<Vector3> h_pos_list=new List<Vector3>();
	List<Vector3> v_pos_list=new List<Vector3>();
	int count;

	public void add(Vector3 pos,HV hv){
		if(hv==HV.H)h_pos_list.Add(pos);
		else v_pos_list.Add(pos);
	}
	public void over(){
		count=0;
		setUnactive();
		h_pos_list.Clear();
		v_pos_list.Clear();
		eff.SetActive(false);
	}
	public void changeHV(HV hv){

		count=0;
		setUnactive();
		if(hv==HV.H)setPos(h_pos_list);
		else if(hv==HV.V)setPos(v_pos_list);
	}

	void setPos(List<Vector3> list){

		for (int i = 0; i < list.Count; i++) {
			
			// count is the next free bubble, and the pool grows by one only when count reaches its
			// size.
			if(qipao_list.Count<=count){
				
				QiPao qipao_new=(QiPao)Instantiate(qipao);
				qipao_new.transform.parent=transform;
				qipao_list.Add(qipao_new);
			}
			qipao_list[count].transform.position=list[i];
			qipao_list[count].gameObject.SetActive(true);
			qipao_list[count].CreatNewAnimation(WrapMode.Loop,JumpState.None);
			count++;
		}

	}

	public void setCenter(Vector3 pos){

		if(eff==null){
			eff=(GameObject)Instantiate(eff_toolsHV,pos,eff_toolsHV.transform.rotation);
			eff.transform.parent=transform;
		}
		eff.transform.position=pos;
		eff.SetActive(true);
	}

	void setUnactive(){
		for (int i = 0; i < qipao_list.Count; i++) {
			qipao_list[i].gameObject.SetActive(false);
		}
	}
}
