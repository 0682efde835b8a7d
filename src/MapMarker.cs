/*
 * Shows an object on the minimap. Start creates a UI Image under MiniMap.Instance, picks its
 * sprite from the object's tag, and registers it. Disabled unregisters the marker and destroys the
 * Image. Both do nothing when no MiniMap exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapMarker : MonoBehaviour {
	
	[HideInInspector]
	public Image markerImage;
	
	float markerSize = 10f;
	
	void Start ()
	{
        bool track = true;
        if (MiniMap.Instance != null)
        {
            GameObject markerObj = new GameObject("Marker");
            markerObj.AddComponent<Image>();
            markerObj.transform.SetParent(MiniMap.Instance.transform);
            markerImage = markerObj.GetComponent<Image>();
            markerImage.rectTransform.localPosition = Vector3.zero;
            markerImage.rectTransform.localScale = Vector3.one;
            markerImage.rectTransform.sizeDelta = new Vector2(markerSize, markerSize);

            // A tag other than the three checked here leaves the sprite unset, but the marker is
            // still tracked.
            if (gameObject.CompareTag("Player"))
            {
                markerImage.sprite = Resources.Load<Sprite>("Green");
            }
            else if (gameObject.CompareTag("AI"))
            {
                markerImage.sprite = Resources.Load<Sprite>("red");

            }
            else if (gameObject.CompareTag("StartPos"))
            {
                markerImage.sprite = Resources.Load<Sprite>("startPos");
                // StartPos markers are registered untracked, so their icon stays where it was
                // first placed.
                track = false;
 }
            MiniMap.Instance.AddMarker(this,track);
        }
       
	
	}

    public void Disabled() {
		
		
		if (MiniMap.Instance != null){
			MiniMap.Instance.RemoveMarker(this);
			GameObject.Destroy(markerImage.gameObject);
		}
		
	}
}
