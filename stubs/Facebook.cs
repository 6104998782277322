// Stand-in for the social sign-in plug-in (a sign-in service, not rebuilt here): logging in always
// succeeds, and a post prints what would be posted, then reports no error.
using System;

public static class FacebookAndroid
{
	static bool s_bSessionValid;

	public static void init(string appId)
	{
	}

	public static bool isSessionValid()
	{
		return s_bSessionValid;
	}

	public static void loginWithRequestedPermissions(string[] permissions)
	{
		s_bSessionValid = true;
		if (FacebookManager.loginSucceededEvent != null)
			FacebookManager.loginSucceededEvent();
	}
}

public static class FacebookManager
{
	public static Action loginSucceededEvent;
	public static Action<string> loginFailedEvent;
}

public class Facebook
{
	public static Facebook instance = new Facebook();

	public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler)
	{
		Console.WriteLine("Posted: " + message + " | " + linkName + " " + link + " | " + linkToImage);
		completionHandler(null, null);
	}

	public void postImage(byte[] image, string caption, Action<string, object> completionHandler)
	{
		Console.WriteLine("Posted image: " + image.Length + " bytes, starting " + BitConverter.ToString(image, 0, Math.Min(3, image.Length)) + "\n" + caption);
		completionHandler(null, null);
	}
}
