// Stand-in for the Facebook SDK, a sign-in service: no request leaves the machine. FB hands each call on
// to the IFacebook that a loader loaded; IOSFacebook writes the request it would send to the console.
using System;
using UnityEngine;

public static class FB {
	static Facebook.IFacebook facebook;

	public static void AppRequest(string message, string[] to, string filters, string[] excludeIds, int? maxRecipients, string data, string title, Action<string> callback) {
		facebook.AppRequest(message, to, filters, excludeIds, maxRecipients, data, title, callback);
	}

	public abstract class CompiledFacebookLoader : MonoBehaviour {
		protected abstract Facebook.IFacebook fb { get; }

		protected void Start() {
			facebook = fb;
		}
	}
}

// Only LevelSelectView's field names it.
public class FacebookSDK : MonoBehaviour {
}

namespace Facebook {
	public interface IFacebook {
		void AppRequest(string message, string[] to, string filters, string[] excludeIds, int? maxRecipients, string data, string title, Action<string> callback);
	}

	public enum IfNotExist { AddNew, ReturnNull }

	// Gets or adds the component on one object that the SDK shares.
	public static class FBComponentFactory {
		static GameObject shared;

		public static T GetComponent<T>(IfNotExist ifNotExist) where T : MonoBehaviour {
			if (shared == null) {
				shared = new GameObject("FacebookComponents");
			}
			T component = shared.GetComponent<T>();
			if (component == null && ifNotExist == IfNotExist.AddNew) {
				component = shared.AddComponent<T>();
			}
			return component;
		}
	}

	public class IOSFacebook : MonoBehaviour, IFacebook {
		public void AppRequest(string message, string[] to, string filters, string[] excludeIds, int? maxRecipients, string data, string title, Action<string> callback) {
			Console.WriteLine("IOSFacebook app request \"" + title + "\": " + message);
		}
	}
}
