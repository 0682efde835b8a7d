/*
 * Maps file names to a per-platform data folder, reads and writes whole files, and downloads a URL
 * into a file. A successful download raises AdsWL.bUpdateImageToBtn so that LcAds reloads its
 * textures.
 */
using System;
using System.IO;
using System.Collections;

using UnityEngine;

public class FileManager {
	

	public String PathForFile(string filename) {

		if (Application.platform == RuntimePlatform.IPhonePlayer) {

			// On iOS this cuts five characters and then the last segment before appending
			// Documents, e.g. "/x/app/Documents" becomes "/x/app/Docu", then "/x/app", then
			// "/x/app/Documents".
			string path =  Application.persistentDataPath.Substring(0, Application.persistentDataPath.Length - 5);

			path = path.Substring(0, path.LastIndexOf('/'));

            	return CombineInside(Path.Combine(path, "Documents"), filename);
        }
		else if(Application.platform == RuntimePlatform.Android){

			string path =  Application.persistentDataPath;
			// On Android the parent of persistentDataPath is used, e.g. "/data/x/files" becomes
			// "/data/x".
			path = path.Substring(0, path.LastIndexOf('/'));
			return CombineInside(path, filename);
		}
		else {
			
			string path =  Application.dataPath;
			
			path = path.Substring(0, path.LastIndexOf('/'));
			
			return CombineInside(path, filename);
		}

	}

	/// <summary>
	/// Both paths are resolved to absolute form, and the result must begin with the base plus a
	/// separator, so "../a.png" or a rooted name throws ArgumentException; an empty name resolves
	/// to the base itself and throws too.
	/// </summary>
	private static string CombineInside(string basePath, string filename) {
		string combined = Path.Combine(basePath, filename);
		string fullBase = Path.GetFullPath(basePath.Length == 0 ? "." : basePath)
			.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		string fullPath = Path.GetFullPath(combined.Length == 0 ? "." : combined);
		if (!fullPath.StartsWith(fullBase, StringComparison.Ordinal)) {
			throw new ArgumentException("File name must stay inside the data folder: " + filename);
		}
		return combined;
	}

	
	public void   SaveNativeFile(byte[] bytes,string path)
	{
		// FileMode.Create truncates any existing file at the path.
		FileStream fs = new FileStream (path, FileMode.Create);
		fs.Write (bytes, 0, bytes.Length);
		fs.Flush ();
		fs.Close ();
	}
	
	public byte[] ReadFile(string filePath)
	{ 
		Debug.Log ("ReadFile");
		
		FileStream fsRead = new FileStream (filePath, FileMode.Open, FileAccess.Read);
		fsRead.Seek (0, SeekOrigin.Begin);
		// The whole file is read into one array sized from the stream length.
		byte[] bytes = new byte[fsRead.Length];
		fsRead.Read (bytes, 0, bytes.Length);
		fsRead.Close ();
		return bytes;
	}
	
	
	//////////
	public IEnumerator DownloadFile(string url,string filePath)
	{
		WWW www = new WWW (url);
		yield return www;
		// isDone is also true after a failed request, so the error is checked too: a failed
		// download leaves the cached file and raises no texture reload.
		if (www.isDone && string.IsNullOrEmpty(www.error)) {
			byte[] bytes = www.bytes; //下载资源保存在byte数组中
			System.IO.Stream sw;
			System.IO.FileInfo file = new System.IO.FileInfo(filePath);
			// FileInfo.Create overwrites an earlier cached copy of the same file.
			sw = file.Create();
			sw.Write(bytes,0,bytes.Length);
			sw.Close();
			sw.Dispose();
			AdsWL.bUpdateImageToBtn = true;
		}
	}
}
