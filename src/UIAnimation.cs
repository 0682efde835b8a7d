/*
 * Runs simple UI tweens as coroutines on one scene instance, reached through the static Instance.
 * Each public method starts a coroutine that waits an optional delay. Each frame it then adds
 * Time.deltaTime to elapsed and lerps a position, scale, rotation, color, font size or number
 * toward its target, sometimes switching the object's active state. TipViewAni adds a curve-driven
 * pop-up, and the showing flag keeps a second one from starting while one is running.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIAnimation :MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it is null before any instance wakes and refers to the last instance that
	/// woke.
	/// </summary>
	public static UIAnimation Instance;
	public AnimationCurve anic;
	public float tipTime;
	/// <summary>
	/// True while Ani runs, and TipViewAni ignores calls until it is cleared.
	/// </summary>
	bool showing = false;
	public void Awake()
	{
		Instance = this;
	}

	public void ShowOrHideGameObject(GameObject go, float time,bool show)
	{
		this.StartCoroutine(ShowOrHideObj(go,time,show));
	}

	public void TransFontNum(Text txt, float from, float to, float time, float waitTime = 0)
	{
		// When the values are equal no coroutine starts, so the text stays as it is.
		if (from != to )
		{
			this.StartCoroutine(TransNum(txt,from,to,time,waitTime));
		}
	}

	public void TransFontSize(Text txt, float from, float to, float time,bool hide = false )
	{
		this.StartCoroutine(TransSize(txt, from, to, time,0,hide));
	}

	public void TransformPosition(RectTransform rct, Vector3 from,Vector3 to,float time, float waitTime = 0)
	{
		this.StartCoroutine(TransPos(rct, from, to, time,waitTime));
	}
	public void TransformPosition(RectTransform rct, Vector3 from, Vector3 to, float time,float waitTime, bool hide)
	{
		this.StartCoroutine(TransPos(rct, from, to, time,waitTime, hide));
	}
	public void TransformColor(Image img, Color from, Color to, float time, float waitTime = 0)
	{
		this.StartCoroutine(TransColor(img, from, to, time, waitTime));
	}

	public void TransformScale(RectTransform rct,Vector3 from, Vector3 to, float time, float waitTime = 0)
	{
		this.StartCoroutine(TransScale(rct, from, to, time,waitTime));
	}

	public void TransformRotate(Transform tran, Vector3 from, Vector3 to, float time, float waitTime = 0)
	{
		// Unlike the other tweens, the rotation jumps to its start value at once, before the delay
		// passes.
		tran.localEulerAngles = from;
		this.StartCoroutine(TransRotate(tran, from, to, time, waitTime));

	}

	private IEnumerator TransRotate(Transform rct, Vector3 from,Vector3 to, float t, float waitTime = 0)
	{
		yield return new WaitForSeconds(waitTime);
		float elapsed = 0;
		while (elapsed < t)
		{
			// elapsed grows after each yield and Lerp clamps its factor to one, so the last frame
			// lands exactly on the target even when elapsed passes t.
			yield return 1;
			elapsed += Time.deltaTime;
			rct.localEulerAngles = Vector3.Lerp(from, to, elapsed/t);

			

		}
	}
	private IEnumerator ShowOrHideObj(GameObject go,float waittime,bool show)
	{
		yield return new WaitForSeconds(waittime);
		go.SetActive(show);
	}
	private IEnumerator TransSize(Text txt, float from,float to,float t,float waitTime,bool hide)
	{
		yield return new WaitForSeconds(waitTime);
		float elapsed = 0;
		while (elapsed < t)
		{
			yield return 1;
			elapsed += Time.deltaTime;
			txt.fontSize = (int)Mathf.Lerp(from, to, elapsed / t);

		}
		if(hide)
		{
			txt.gameObject.SetActive(false);
		}
	}
	private IEnumerator TransPos(RectTransform rct, Vector3 from, Vector3 to, float t,float waitTime= 0)
	{
		yield return new WaitForSeconds(waitTime);
		float elapsed = 0;
		while (elapsed < t)
		{
			yield return 1;
			elapsed += Time.deltaTime;
			rct.localPosition = Vector3.Lerp(from, to, elapsed / t);



		}
	}

	private IEnumerator TransPos(RectTransform rct, Vector3 from, Vector3 to, float t, float wait,bool hide)
	{
		yield return new WaitForSeconds(wait);
		float elapsed = 0;
		while (elapsed < t)
		{
			yield return 1;
			elapsed += Time.deltaTime;
			rct.localPosition = Vector3.Lerp(from, to, elapsed / t);
			// The object is switched on every frame of the move, so a hidden one shows once the
			// delay ends, and hide turns it off only after the move finishes.
			if (!rct.gameObject.activeSelf)
			{
				rct.gameObject.SetActive(true);
			}
			
		}
		if (hide)
		{
			rct.gameObject.SetActive(false);
		}
	}
	private IEnumerator TransColor(Image img ,Color from,Color to, float t,float waitTime = 0)
	{
		yield return new WaitForSeconds(waitTime);
		float elapsed = 0;
		while (elapsed < t)
		{
			yield return 1;
			elapsed += Time.deltaTime;
			img.color = Color.Lerp(from, to, elapsed / t);
			if (!img.gameObject.activeSelf)
			{
				img.gameObject.SetActive(true);
			}

		}
	}
	private IEnumerator TransNum(Text txt,float from,float to ,float t,float waitTime)
	{

		if (waitTime != 0)
		{
			yield return new WaitForSeconds(waitTime);
		}
		
		float elapsed = 0;
		// Only counts upward: when from is greater than to the loop never runs and the text keeps
		// its old value.
		while (elapsed < t && from < to)
		{
			yield return 1;
			elapsed += Time.deltaTime;
			// The cast truncates, e.g. counting from 0 to 100 at a factor of 0.997 shows 99, not
			// 100.
			txt.text = ((int)Mathf.Lerp(from, to, elapsed / t)).ToString();
		}
	}

	private IEnumerator TransScale(RectTransform rct ,Vector3 from,Vector3 to, float t,float waitTime=0)
	{
		yield return new WaitForSeconds(waitTime);
		float elapsed = 0;
		while (elapsed < t)
		{
			yield return 1;
			elapsed += Time.deltaTime;
			rct.localScale = Vector3.Lerp(from, to, elapsed / t);

		

		}
	}

	public void TipViewAni(RectTransform rct)
	{
		if (showing)
		{
			return;
		}
		StartCoroutine(Ani(rct));
	}
	private IEnumerator Ani(RectTransform rct)
	{
		showing = true;

		float elapsed = 0;

		elapsed += Time.deltaTime;
		Vector3 scale = new Vector3(0,0,0);

		while (elapsed < tipTime)
		{
			yield return 1;
			elapsed += Time.deltaTime;
			// The curve is sampled by progress from 0 to 1 and used for both x and y, while z
			// stays 0.
			scale.x = anic.Evaluate(elapsed / tipTime);
			scale.y = anic.Evaluate(elapsed / tipTime);
			
			rct.localScale = scale;
		}
		// When the curve ends the tip is hidden and showing is cleared, so the next TipViewAni
		// call can run.
		rct.gameObject.SetActive(false);
		showing = false;
	}
}
