// Stand-in for the Facebook SDK (Facebook.Unity). No Facebook here: a share is printed and answered
// at once with FB.result, which a test can set; by default neither cancelled nor failed, no post id.
using System;

namespace Facebook.Unity {
	public delegate void FacebookDelegate<T>(T result);

	public interface IShareResult {
		bool Cancelled { get; }
		string Error { get; }
		string PostId { get; }
	}

	public class ShareResult : IShareResult {
		public bool Cancelled { get; set; }
		public string Error { get; set; }
		public string PostId { get; set; }
	}

	public static class FB {
		public static ShareResult result = new ShareResult();

		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null) {
			UnityEngine.Engine.Say("Facebook share " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\"");
			callback?.Invoke(result);
		}
	}
}
