// Plain stand-in for the social posting plug-in: it prints what it is asked; Host.Printed keeps it.
using UnityEngine;

public static class FacebookBinding
{
	public static void init(string appId) { Host.Print("Facebook: init " + appId); }
	public static void login() { Host.Print("Facebook: login"); }
	public static void showPostMessageDialogWithOptions(string link, string name, string picture, string caption)
	{
		Host.Print("Facebook: post \"" + caption + "\" " + link + " " + name + " " + picture);
	}
}
