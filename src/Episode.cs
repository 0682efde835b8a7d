/*
 * Wraps one episode's table row from GameDataGet together with its lock flag, stored under a
 * prefix plus the episode id. The maps list is filled by other code after construction, and
 * ExamMap treats its last entry as the exam map.
 */
using UnityEngine;
using System.Collections.Generic;

public class Episode  {

    private const string EPISODE_LOCKED = "EPISODE_LOCKED";
    private int id;

    public string episode_name;
    public List<Map> maps = new List<Map>();

    private bool episodeLocked;

    public int currentMapIndexIn;

    public bool exam_price_type;

    public int exam_price;

    public int exam_sceneid;

    public string exam_scene_name,exam_level_name;

    public string[] exam_des;

    public Episode(int id)
    {
        this.id = id;
        // Episodes default to locked when no value has been saved.
        episodeLocked = PreviewLabs.PlayerPrefs.GetBool(EPISODE_LOCKED + id, true);

        EpisodeData ep = GameDataGet.Instance.GetEpisodeData(id);

        episode_name = ep.episode_name;
        exam_price_type = ep.exam_price_type;
        exam_price = ep.exam_price;
        exam_scene_name = ep.exam_scene_name;
        exam_level_name = ep.exam_level_name;
        exam_des = ep.exam_des;
        exam_sceneid = ep.exam_sceneid;
    }

    public bool EpisodeLocked
    {
        get { return episodeLocked; }
        set
        {
            episodeLocked = value;
            PreviewLabs.PlayerPrefs.SetBool(EPISODE_LOCKED + id, value);
        }
    }

    public Map ExamMap
    {
        // Throws when maps is still empty.
        get { return maps[maps.Count-1]; }
    }
}
