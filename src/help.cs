using UnityEngine;

public static class Help
{
	public static T GetOrCreateComponent<T>(this GameObject go) where T : MonoBehaviour
	{

		// Adds T only when absent, so repeated calls return the same component.
		T temp = go.GetComponent<T>();
		if (temp == null)
		{
			temp = go.AddComponent<T>();
		}

		
		return temp;
	}



	//格式化时间为        分：秒：(1/100秒)
	public static string FormatSeconds(float elapsed)
	{
		int num3 = (int)(elapsed*100);
		// 0x1770 is 6000 hundredths, one minute. Truncating 83.456 s gives 8345, split as 1, 23
		// and 45, shown as "01:23.45".
		int num4 = num3 / 0x1770;
		int num5 = (num3 % 0x1770) / 100;
		int num = num3 % 100;
		return string.Format("{0:00}:{1:00}.{2:00}", num4, num5, num);
	}

	public static int Minutes(float elapsed)
	{
		int num3 = (int)(elapsed * 100);
		int num4 = num3 / 0x1770;
		return num4;
	}
	public static int Seconds(float elapsed)
	{
		int num3 = (int)(elapsed * 100);
		int num5 = (num3 % 0x1770) / 100;
		return num5;
	}
	public static int Hundredths(float elapsed)
	{
		int num3 = (int)(elapsed * 100);
		int num = num3 % 100;
		return num;
	}

}
