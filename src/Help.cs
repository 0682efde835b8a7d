/*
 * Unity helper extensions: one fetches a component or adds it when it is missing, and the rest
 * split an elapsed time in seconds into minutes, seconds and hundredths, either as one formatted
 * string or as separate numbers.
 */
using UnityEngine;

public static class Help
{
	/// <summary>
	/// Returns the existing T when there is one, so repeated calls never add a second copy.
	/// </summary>
	public static T GetOrCreateComponent<T>(this GameObject go) where T : MonoBehaviour
	{

		T component = go.GetComponent<T>();
		if (component == null)
		{
			component = go.AddComponent<T>();
		}

		
		return component;
	}



	//格式化时间为        分：秒：(1/100秒)
	public static string FormatSeconds(float elapsed)
	{
		int totalHundredths = (int)(elapsed*100);
		// 6000 hundredths are one minute. Truncating 83.456 s gives 8345, split as 1, 23
		// and 45, shown as "01:23.45".
		int minutes = totalHundredths / 6000;
		int seconds = (totalHundredths % 6000) / 100;
		int hundredths = totalHundredths % 100;
		return string.Format("{0:00}:{1:00}.{2:00}", minutes, seconds, hundredths);
	}

	/// <summary>
	/// These three repeat the truncation and split that FormatSeconds uses, so their values match
	/// its text.
	/// </summary>
	public static int Minutes(float elapsed)
	{
		int totalHundredths = (int)(elapsed * 100);
		return totalHundredths / 6000;
	}
	public static int Seconds(float elapsed)
	{
		int totalHundredths = (int)(elapsed * 100);
		return (totalHundredths % 6000) / 100;
	}
	public static int Hundredths(float elapsed)
	{
		int totalHundredths = (int)(elapsed * 100);
		return totalHundredths % 100;
	}

}
