/*
 * Builds the episode and map tree from GameDataGet and tracks which map the player is on. The
 * constructor needs GameDataGet.Instance. It makes one Episode per episode id and one Map per
 * table row, files each map under its episodeid, forces episode 0 open and picks a current map.
 * Later calls move currentMap forward and unlock maps or episodes, and the counters report
 * progress over mapList.
 */
using UnityEngine;
using System.Collections.Generic;

#region 场景数据管理 存档
public class MapManager
{
	public static MapManager Instance;
	
	public Map currentMap;
	public Episode[] Episodes;

	public  List<Map> mapList=new List<Map> ();


	public MapManager()
	{
		Instance = this;

		Episodes = new Episode[GameDataGet.Instance.EpisodeCount];


		for (int i = 0; i < GameDataGet.Instance.EpisodeCount; i++) {
			Episodes[i]=new Episode(i);
		}


		for (int i = 0; i < GameDataGet.Instance.MapCount; i++) {
			Map map = new Map(i);
			mapList.Add (map);
			// A map's episodeid must be below EpisodeCount, or this index throws.
			Episodes [map.episodeid].maps.Add (map);
		}

		for (int i = 0; i < Episodes.Length; i++) {
			// Stores the index of the last unlocked non-exam map. An episode with no such map
			// keeps its previous currentMapIndexIn.
			InitIndex (Episodes [i], ref Episodes [i].currentMapIndexIn);
		}
		if (Episodes[0].EpisodeLocked) {
			Episodes [0].EpisodeLocked = false;
			Episodes [0].maps [0].Locked=false;
		}
		// Picks the last unlocked map in table order; if every map is locked, currentMap stays
		// null.
		for (int i = 0; i < mapList.Count; i++) {
			if (!mapList [i].Locked) {
				currentMap = mapList [i];
			}
		}
	}

	private void InitIndex(Episode episode,ref int index){
		for (int i = 0; i < episode.maps.Count; i++) {
			if (!episode.maps [i].Locked && !episode.maps [i].isexam) {
				index = i;
			}
		}
	}
	
	
	public void  CurrentMapInEveryEpisodes(){
		for (int i = 0; i < Episodes.Length; i++) {
			// Updates only the episode that holds currentMap.
			if(Episodes[i].maps.Contains(currentMap))
			{
				Episodes[i].currentMapIndexIn=Episodes[i].maps.IndexOf(currentMap);
			}
		}
	}
	
	public int GetCurrentMapInEpisode(){
		if (currentMap == null) {
			// Returns 0 both when no map is current and when no episode holds it, so a result of 0
			// does not prove the map is in episode 0.
			return 0;
		}else{
			for (int i = 0; i < Episodes.Length; i++) {
				if(Episodes[i].maps.Contains(currentMap))
				{
					return i;
				}
			}
		}
		return 0;
	}
	
	public void UnLockedEpisode(int byEpisodeid )
	{
		//先解锁
		Episodes [byEpisodeid].EpisodeLocked = false;
		for (int i = 0; i <Episodes [byEpisodeid].maps.Count; i++) {
			Episodes [byEpisodeid].maps [i].Locked = false;
		}
		// Makes the episode's first map current; an episode with no maps throws here.
		currentMap = Episodes[byEpisodeid].maps[0];
	}

	public void UnLockedNextEpisodeOrNextMap(){
		int currentMapInmaps=0;
		int currentMapInEpisodes=0;
		for (int i = 0; i < Episodes.Length; i++) {
			if(Episodes[i].maps.Contains(currentMap))
			{
				currentMapInEpisodes=i;
				currentMapInmaps=Episodes[i].maps.IndexOf(currentMap);
			}
		}

		// Example for an episode with 5 maps. At index 3, the second to last, the next episode and
		// its first map open and that map becomes current. At index 0 to 2, the next map opens. At
		// index 4, only the current episode is marked unlocked. At index 3 of the last episode,
		// nothing changes.
		if (currentMapInEpisodes < Episodes.Length-1 && currentMapInmaps == Episodes [currentMapInEpisodes].maps.Count - 2) {
			Episodes [currentMapInEpisodes + 1].EpisodeLocked = false;
			Episodes [currentMapInEpisodes + 1].maps [0].Locked=false;
			currentMap = Episodes[currentMapInEpisodes+1].maps[0];
			CurrentMapInEveryEpisodes();
		} else if (currentMapInmaps < Episodes [currentMapInEpisodes].maps.Count - 2) 
		{
			
			Episodes[currentMapInEpisodes].maps[currentMapInmaps+1].Locked=false;
			currentMap = Episodes[currentMapInEpisodes].maps[currentMapInmaps+1];
			CurrentMapInEveryEpisodes();

		} else if (currentMapInmaps == Episodes [currentMapInEpisodes].maps.Count - 1) {
			Episodes[currentMap.episodeid].EpisodeLocked = false;
		}
	}

	public int PassMaxLevel(){
		int count = 0;
		for (int i = 0; i < mapList.Count; i++) {
			// Leaves exam maps out, so the count is the number of unlocked regular maps.
			if (!mapList [i].isexam) {
				if (!mapList [i].Locked) {
					count++;
				}
			}
		}
		return count;
	}

	public int OneMapThreeStar(){
		int count = 0;
		for (int i = 0; i < mapList.Count; i++) {
			// Counts only maps with exactly three stars.
			if (mapList [i].StarNum == 3) {
				count++;
			}
		}
		return count;
	}
}
#endregion 
