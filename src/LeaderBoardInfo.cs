/*
 * Plain data holders for the end-of-race results. OverArgs gathers per-car standings, per-lap
 * stats, stars and awards; its constructor fills the race data and SetInfo then adds the time and
 * award fields. OverRankInfoArgs keeps one car's standing with its time preformatted by
 * Help.FormatSeconds, and LapdateArgs records one lap.
 */
using UnityEngine;

public class OverArgs
{
	public OverRankInfoArgs[] carsArgs;
	public LapdateArgs[] lapdates;
	public int rank;
	public int firstPassAward;
	public int passAward;
	public int star;

	public bool hasBestTime;
	public float besttime;

	public float time;
	public int record;
	public bool winorlose;

	public int currentmapid;

	public bool isExam;
	public string examname;

	public OverArgs(OverRankInfoArgs[] carsArgs, LapdateArgs[] lapdates, int stars,int currentmapid, bool isExam, string examname,int rank)
	{
		this.carsArgs = carsArgs;
		this.lapdates = lapdates;
		star = stars;
		this.currentmapid = currentmapid;
		// Any nonzero star count is a win, and zero stars is a loss.
		winorlose = stars == 0 ? false : true;
		this.isExam = isExam;
		this.examname = examname;
		this.rank = rank;
	}
	/// <summary>
	/// Sets the info.
	/// </summary>
	/// <param name="hasBestTime">If set to <c>true</c> has best time.</param>
	/// <param name="besttime">Besttime.</param>
	/// <param name="time">Time.</param>
	/// <param name="firstPassAward">First pass award. 首次通关奖励</param>
	/// <param name="record">Record. 成绩提高</param>
	public void SetInfo(bool hasBestTime, float besttime, float time ,int firstPassAward, int record)
	{
		this.besttime = besttime;
		this.hasBestTime = hasBestTime;
		this.time = time;
		// The first-pass award is kept only when there was no earlier best time and at least one
		// star was earned; otherwise it is zero, e.g. hasBestTime true with 3 stars gives 0.
		if (!hasBestTime && star > 0)
		{
			this.firstPassAward = firstPassAward;
		}
		else
		{
			this.firstPassAward = 0;
		}

		if (time < 0)
		{
			this.record = record;
		}
		else
		{
			record = 0;
		}
		
	}
	
}

public class OverRankInfoArgs
{
	public bool isPlayer;
	public int rank;
	public string racername;
	public string carname;
	public float timer;

	public string time;
	public int alllap;

	public CarLevel cl;

	public OverRankInfoArgs(int rank, string racername, CarLevel cl, string carname, float timer, bool isPlayer, int alllap)
	{
		this.rank = rank;
		this.racername = racername;
		this.carname = carname;
		this.alllap = alllap;
		this.timer = timer;
		// timer is assigned before SetTime runs, so the text is built from this value; 83.456
		// becomes "01:23.45".
		SetTime();
		this.cl = cl;
		this.isPlayer = isPlayer;

	}
	public void SetTime()
	{
		time = Help.FormatSeconds(timer);

	}
}

public class LapdateArgs
{
	public int lap;
	public float time;
	public int useNosNum;
	public int crashNum;

	public LapdateArgs(int lap, float time, int useNosNum, int crashNum)
	{
		this.lap = lap;
		this.time = time;
		this.useNosNum = useNosNum;
		this.crashNum = crashNum;
	}

}
