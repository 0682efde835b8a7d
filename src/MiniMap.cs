/*
 * A scene-wide singleton that picks a map sprite and scale for the current scene and keeps a list
 * of tracked MapMarkers. Each physics step, it projects their world X/Z position and yaw onto the
 * minimap image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class MiniMap : MonoBehaviour {

	public static MiniMap Instance;

	public Transform Centre;

	public Sprite[] maps;

	public float[] fs;

	public UnityEngine.UI.Image map;

	public int mapIndex;

	[Range(0.01f, 0.3f)]
	public float f;

	List<MapMarker> markers;

	void Awake ()
	{
		Instance = this;
		markers = new List<MapMarker>();
		Scene  scene = SceneManager.GetActiveScene();
        if (scene.name == "Guide")
        {
            GetComponent<Image>().sprite = maps[mapIndex];
        }
        else
        {
           
            // Outside Guide, the scene name must be a number used as the index into maps and fs.
            // int.Parse throws otherwise. In Guide, mapIndex and f keep their inspector values.
            mapIndex = int.Parse(SceneManager.GetActiveScene().name);
            GetComponent<Image>().sprite = maps[mapIndex];
            f = fs[mapIndex];
        }
      
        
		

	}

	/// <summary>
	/// 位置发生变化时更新
	/// </summary>
    void FixedUpdate()
    {
        for (int i = 0; i < markers.Count; i++)
        {

            UpdateMarker(markers[i]);

        }
    }

	void UpdateMarker(MapMarker marker){

		
		{
			//设置小地图上的图标坐标

			Vector3 pos = new Vector3();
			
			// World X/Z offsets from Centre are scaled by f into local UI X/Y. For example, 100
			// units east of Centre with f 0.1 places the icon 10 units right.
			pos.x = (marker.transform.position.x - Centre.position.x) * f;
			{
				pos.y = (marker.transform.position.z - Centre.position.z) * f;
				pos.z = 0;
				
				marker.markerImage.rectTransform.localPosition = pos;
				//设置小地图上箭头的相对角度

                Vector3 angles = new Vector3();
				angles.z = 360 - marker.transform.eulerAngles.y;
				angles.x = 0;
				angles.y = 0;
				marker.markerImage.rectTransform.localEulerAngles = angles;
			}
			
		}
	}

    public void AddMarker(MapMarker marker, bool add = true)
    {


        if (!markers.Contains(marker))
        {
            if (add)
            {
                markers.Add(marker);
            }
            else
            {

                // Untracked markers move behind their sibling icons and get their single position
                // update below.
                marker.markerImage.rectTransform.SetAsFirstSibling();
            }
            UpdateMarker(marker);

        }
    }
	
	public void RemoveMarker(MapMarker marker){
		if (markers.Contains(marker)){
			markers.Remove(marker);   
		}
		
	}

}
