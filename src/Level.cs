/*
 * Prepares a track's start marker and AI spawn points. Awake finds the START/Font_GO child and
 * tags it StartPos. Start gives it a MapMarker and then hides it.
 */
using UnityEngine;

public class Level : MonoBehaviour {
	public int startLap=0;
	public int startRank=0;
	public int showEndPos=0;
	public int currentRankWayPoint=0;
	public Transform[] aiSpawnPoint;
	public Transform playerSpawnPoint;
	public GameObject Go;

	public GameObject fireStartPos;
	[HideInInspector]
	public GameObject currentLAP;

	public bool isForward=true;		


	void Awake ()
	{
	
		// Replaces any inspector array with eight slots taken from children StartPoint/0 to
		// StartPoint/7; a missing child leaves null.
		aiSpawnPoint=new  Transform[8];
		Go = transform.FindChild("START/Font_GO").gameObject;
		Go.tag = "StartPos";
		for (int i = 0; i < aiSpawnPoint.Length; i++) {
			aiSpawnPoint [i] = transform.FindChild ("StartPoint/"+i);
		}

	}

	void Start(){
		
		Go.AddComponent<MapMarker>();
		Go.SetActive(false);
	}
}
