/*
 * Builds Facebook sharer URLs for an image or a store link and opens them, or opens a page to
 * like; facebook_share goes through share_Appstore_link, which also stores a "Share" flag.
 */
using System;
using UnityEngine;

public class FacebookShare : MonoBehaviour
{
	public virtual void facebook_share()
	{
		share_Appstore_link();
	}

	public virtual void share_Image()
	{
		string sharer = "https://www.facebook.com/sharer/sharer.php?";
		string link = "u=http://classroomclipart.com/images/gallery/Clipart/Animals/Cat_Clipart/cat-kitten-910.jpg";
		string caption = "&caption=" + WWW.EscapeURL("Good3");
		// Uri.EscapeUriString leaves '?', '&', '=', ':' and '/' as they are, so the link and
		// caption stay separate query fields.
		Application.OpenURL(sharer + Uri.EscapeUriString(link + caption));
	}

	public virtual void share_Appstore_link()
	{
		string sharer = "https://www.facebook.com/sharer/sharer.php?";
		string link = "u=https://play.google.com/store/apps/details?id=com.example.extremecarstunts";
		string caption = "&caption=" + WWW.EscapeURL("Good3");
		string description = "&description=" + WWW.EscapeURL("Good2");
		string url = sharer + Uri.EscapeUriString(link + caption + description);
		// The flag is set before the URL opens, so it records the attempt, not a finished share.
		PlayerPrefs.SetFloat("Share", 1f);
		Application.OpenURL(url);
	}

	public virtual void FacebookLike()
	{
		Application.OpenURL("https://www.facebook.com/ExampleStudio/");
	}
}
