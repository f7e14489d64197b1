using UnityEngine;
using System.Text;

/// <summary>
/// Builds share links for social sites and mailto links, and opens them through
/// Application.OpenURL.
/// </summary>
public class ShareController  {
	
	#region Social Networking Services

	/// <summary>
	/// Share message or click to bitly to Facebook.
	/// </summary>
	/// <param name="message">Message.</param>
	public static void ShareFacebook(string message)
	{                                
		message = EscapeURL(message);
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" +message);
	}          

	/// <summary>
	/// Share message or click to bitly to Tw.
	/// </summary>
	/// <param name="tweet">Tweet.</param>
	public static void ShareTwitter(string tweet)
	{                
		tweet = EscapeURL(tweet);
		Application.OpenURL("https://twitter.com/home?status="+ tweet);
	}       

	/// <summary>
	/// Share message or click to bitly to Google+.
	/// </summary>
	/// <param name="message">Message.</param>
	public static void ShareGooglePlus(string message)
	{                
		message = EscapeURL(message);
		Application.OpenURL("https://plus.google.com/share?url=" + message);
	}       

	/// <summary>
	/// Share message or click to bitly to LinkedIn.
	/// </summary>
	/// <param name="message">Message.</param>
	public static void ShareLinkedIn(string message, string title, string summary = "", string source = "")
	{
		message = EscapeURL(message);
		title = EscapeURL(title);
		summary = EscapeURL(summary);
		source = EscapeURL(source);
		
		StringBuilder linkedin = new StringBuilder("https://www.linkedin.com/shareArticle?mini=true");
		linkedin.Append("&url=" + message);
		linkedin.Append("&title=" + title);
		
		// Empty optional fields are left out; escaping "" still gives "", so the check after
		// escaping still works.
		if (summary != string.Empty)
		{
			linkedin.Append("&summary=" + summary);
		}
		if (source != string.Empty)
		{
			linkedin.Append("&source=" + source);
		}
		
		Application.OpenURL(linkedin.ToString());        
	}

	/// <summary>
	/// Share message or click to bitly to Pinterest.
	/// </summary>
	public static void SharePinterest(string image, string source, string description = "")
	{                
		image = EscapeURL(image);
		source = EscapeURL(source);
		description = EscapeURL(description);
		
		// The base URL already ends in "?", so the first parameter begins "?&url=".
		StringBuilder pinterest = new StringBuilder("https://pinterest.com/pin/create/button/?");
		pinterest.Append("&url=" + image);
		pinterest.Append("&media=" + source);
		
		if (description != string.Empty)
		{
			pinterest.Append("&description=" + description);
		}
		
		Application.OpenURL(pinterest.ToString());
	}

	#endregion

	#region Email
	/// <summary>
	/// Sends the email.
	/// </summary>
	/// <param name="receiver">Receiver.</param>
	/// <param name="subject">Subject.</param>
	/// <param name="body">Body.</param>
	/// <param name="cc">Cc.</param>
	/// <param name="bcc">Bcc.</param>
	public static void SendEmail(string receiver, string subject, string body, string cc = "", string bcc = "")
	{
		receiver = EscapeURL(receiver);
		subject = EscapeURL(subject);
		body = EscapeURL(body);
		cc = EscapeURL(cc);
		bcc = EscapeURL(bcc);
		
		StringBuilder email = new StringBuilder("mailto:");
		// Receiver is escaped too, so an "@" in it becomes "%40" in the mailto address.
		email.Append(receiver + "?");
		
		email.Append("subject=" + subject);
		email.Append("&body=" + body);
		
		if (cc != string.Empty)
		{
			email.Append("&cc="+cc);
		}
		if (bcc != string.Empty)
		{
			email.Append("&bcc="+bcc);
		}
		
		Application.OpenURL(email.ToString());
	}

	/// <summary>
	/// Escapes the URL.
	/// </summary>
	/// <returns>The URL.</returns>
	/// <param name="url">URL.</param>
	private static string EscapeURL(string url)
	{
		return WWW.EscapeURL(url).Replace("+", "%20");
	}
	#endregion
	
}
