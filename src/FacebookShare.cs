using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class FacebookShare : MonoBehaviour
{
	public FacebookShare()
	{
	}

	/// <summary>
	/// Shares the store link, so this also sets the Share flag.
	/// </summary>
	public virtual void facebook_share()
	{
		share_Appstore_link();
	}

	public virtual void share_Image()
	{
		string text = "https://www.facebook.com/sharer/sharer.php?";
		string text2 = RuntimeServices.op_Addition("u=", "http://classroomclipart.com/images/gallery/Clipart/Animals/Cat_Clipart/cat-kitten-910.jpg");
		string text3 = RuntimeServices.op_Addition("&caption=", WWW.EscapeURL("Good3"));
		string text4 = text;
		text4 = RuntimeServices.op_Addition(text4, Uri.EscapeUriString(RuntimeServices.op_Addition(text2, text3)));
		Application.OpenURL(text4);
	}

	public virtual void share_Appstore_link()
	{
		string text = "https://www.facebook.com/sharer/sharer.php?";
		string text2 = RuntimeServices.op_Addition("u=", "https://play.google.com/store/apps/details?id=com.example.extremecarstunts");
		string text3 = RuntimeServices.op_Addition("&caption=", WWW.EscapeURL("Good3"));
		string text4 = RuntimeServices.op_Addition("&description=", WWW.EscapeURL("Good2"));
		string text5 = text;
		// Uri.EscapeUriString keeps "&", "=", "?" and "/" unescaped, so u, caption and description
		// stay separate query parameters of the sharer URL.
		text5 = RuntimeServices.op_Addition(text5, Uri.EscapeUriString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(text2, text3), text4)));
		// The flag is written before the page opens, so it records 1 whether or not the player
		// finishes posting.
		PlayerPrefs.SetFloat("Share", 1f);
		Application.OpenURL(text5);
	}

	public virtual void FacebookLike()
	{
		Application.OpenURL("https://www.facebook.com/ExampleStudio/");
	}
}
