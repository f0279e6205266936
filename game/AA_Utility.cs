using UnityEngine;

using System;
using System.IO;

/// <summary>Cross Platform (iOS/Android/PC) Support for Reading/Writing/Storage/Paths of user data </summary>
/// <remarks>
/// When generating Xcode: enable 'write acccess' to project's documents directory
/// </remarks>
public static class AA_Utility
{
	#region Properties
	/// <summary>Root folder name for the user data, not really relevent for iOS</summary>
	public static string applicationName = "Drankenstein";
	#endregion
	
	#region Methods
	/// <summary>Returns the path of a file inside the user data directory</summary>
	/// <remarks>If the directory doesn't already exist, it will be created on the first run</remarks>
	public static string GetFilePath (string path)
	{
		string rootPath;

		// for Android
		if (Application.platform == RuntimePlatform.Android)
        {
			// Android and iOS roots get no applicationName folder; only Windows and the fallback
			// branch add one.
			rootPath = System.Environment.GetFolderPath (System.Environment.SpecialFolder.MyDocuments) + "/";
        }
		// for iOS only!
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
			rootPath = GetiPhoneDocumentsPath ();
        }
		else if (Application.platform == RuntimePlatform.WindowsPlayer)
		{
			rootPath = System.Environment.GetFolderPath (System.Environment.SpecialFolder.LocalApplicationData);
			rootPath = rootPath + "/" + applicationName + "/";
		}
		else
		{
			// everything else!
			rootPath = System.Environment.GetFolderPath (System.Environment.SpecialFolder.MyDocuments);
			// Removes every "/Documents" in the path, not just the last one, before the Library
			// path is built.
			rootPath = rootPath.Replace ("/Documents", string.Empty);
			rootPath = rootPath + "/Library/Application Support/" + applicationName + "/";
		}
		
		// if the directory doesnt exist, create it
		if (!Directory.Exists (rootPath))
			Directory.CreateDirectory (rootPath);
		
		// The name is appended straight onto the root with no separator added, so the root must
		// already end where the name should start.
		string filePath = rootPath + path;

		return filePath;
	}
	
	/// <summary>
	/// Same path as GetFilePath, prefixed for WWW; this also creates the directory if missing.
	/// </summary>
	public static string GetFilePathWWW (string path)
	{
		// WWW class also needs the preceding "file://" in the address!
		string filePath = "file://" + GetFilePath (path);
		return filePath;
	}
	
	/// <summary>Returns the path to the iOS device's document files</summary>
	private static string GetiPhoneDocumentsPath ()
	{
		// your game is: "Applications/appid/MyGame.app/Data". 
		// Content can be written to the "Applications/appid/Documents" directory. 
		
		string path = Application.dataPath.Substring (0, Application.dataPath.Length - 5);
		// after this, the persistent data path for iOS = "Applications/appid/Documents"
	
		// strip "/Data" and get to the iPhone filesystem
		path = path.Substring (0, path.LastIndexOf ('/'));
		
		// now dig into  "Documents"
		return path + "/Documents/";
	}
	
	/// <summary>Shared code for reading a file into a string, a generic and useful wrapper for C#.</summary>
	public static string ReadDataFromFile (string FileName)
	{
		// Any failure, such as a missing file or an unreadable path, returns an empty string, so
		// callers cannot tell a missing file from an empty one.
		try
		{
			string destination = GetFilePath (FileName);
			StreamReader reader = new StreamReader (destination);
			string data = reader.ReadToEnd ();
			reader.Close ();
			return data;
		}
		catch (Exception)
		{
			return string.Empty;
		}
	}
	
	
	/// <summary>Shared code for writing a string into a file, a generic and useful wrapper for C#.</summary>
	public static void WriteDataToFile (string FileName, string data)
	{
		string destination = GetFilePath (FileName);
		
		// Replaces any existing file.
		StreamWriter writer = new StreamWriter (destination);
		writer.Write (data);
		// A CRLF is always added, so reading the file back gives the data plus a trailing line
		// break.
		writer.Write ("\r\n");
		writer.Close ();
	}
	#endregion
}
