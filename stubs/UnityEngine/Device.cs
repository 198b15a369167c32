// Part of the engine stand-in (stubs/UnityEngine): WWW (HTTP to a local server only), on-screen keyboard, screen, Android bridge.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// An HTTP GET on a background task. The scheme, host and port of every URL are replaced by promoServer
	/// (PET_PROMO_SERVER, e.g. http://127.0.0.1:8099); without it the request fails at once as when offline.
	/// </summary>
	public class WWW : IDisposable
	{
		public static string promoServer = Environment.GetEnvironmentVariable("PET_PROMO_SERVER");

		/// <summary>Real milliseconds that the first isDone waits for a pending answer, so that fast simulated frames do not outrun the local server.</summary>
		public static int answerWaitMs = 5000;

		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		private readonly Task task;
		private volatile bool done;
		private bool waited;
		private string errorValue;
		private byte[] body;
		private bool isImage;
		private Texture2D textureValue;

		public readonly string url;

		public WWW(string url)
		{
			this.url = url;
			string target = Redirect(url, promoServer);
			if (target == null)
			{
				errorValue = string.IsNullOrEmpty(promoServer) ? "offline" : "malformed URL: " + url;
				done = true;
				return;
			}
			task = Task.Run(() => Fetch(target));
		}

		/// <summary>The URL with its scheme, host and port replaced by the server's; null when either is missing or malformed.</summary>
		public static string Redirect(string url, string server)
		{
			if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(url)) return null;
			Uri from, to;
			if (!Uri.TryCreate(url, UriKind.Absolute, out from) || !Uri.TryCreate(server, UriKind.Absolute, out to)) return null;
			if (to.Scheme != Uri.UriSchemeHttp && to.Scheme != Uri.UriSchemeHttps) return null;
			return to.GetLeftPart(UriPartial.Authority) + from.PathAndQuery;
		}

		private async Task Fetch(string target)
		{
			try
			{
				using (HttpResponseMessage response = await client.GetAsync(target))
				{
					body = await response.Content.ReadAsByteArrayAsync();
					string type = response.Content.Headers.ContentType?.MediaType ?? "";
					isImage = type.StartsWith("image/") || LooksLikeImage(body);
					if (!response.IsSuccessStatusCode) errorValue = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				errorValue = string.IsNullOrEmpty(e.Message) ? "request failed" : e.Message;
			}
			finally
			{
				done = true;
			}
		}

		private static bool LooksLikeImage(byte[] b)
		{
			if (b == null || b.Length < 4) return false;
			bool png = b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N' && b[3] == (byte)'G';
			bool jpeg = b[0] == 0xFF && b[1] == 0xD8;
			bool gif = b[0] == (byte)'G' && b[1] == (byte)'I' && b[2] == (byte)'F';
			return png || jpeg || gif;
		}

		public bool isDone
		{
			get
			{
				if (!done && task != null && !waited)
				{
					waited = true;
					task.Wait(answerWaitMs);
				}
				return done;
			}
		}

		/// <summary>null on success.</summary>
		public string error { get { return isDone ? errorValue : null; } }

		public string text
		{
			get
			{
				if (!isDone || body == null) return "";
				string s = Encoding.UTF8.GetString(body);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}

		/// <summary>A placeholder named after the URL when the answer is an image, else null.</summary>
		public Texture2D texture
		{
			get
			{
				if (!isDone || errorValue != null || !isImage) return null;
				if (textureValue == null) textureValue = new Texture2D(url);
				return textureValue;
			}
		}

		public void Dispose() { }
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	/// <summary>The on-screen keyboard; the player types into the one last opened (current).</summary>
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard current;

		public string text;

		public bool done { get; private set; }

		public bool wasCanceled { get; private set; }

		public TouchScreenKeyboardType keyboardType;

		public string textPlaceholder;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true,
			bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
		{
			current = new TouchScreenKeyboard { text = text ?? "", keyboardType = keyboardType, textPlaceholder = textPlaceholder };
			return current;
		}

		/// <summary>Types the text and presses done.</summary>
		public void Type(string typed)
		{
			text = typed ?? "";
			done = true;
		}

		public void Cancel() { wasCanceled = true; }
	}

	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

	/// <summary>A 1080x1920 portrait screen; width and height swap in landscape.</summary>
	public static class Screen
	{
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;

		public static int sleepTimeout = SleepTimeout.SystemSetting;

		private static bool landscape
		{
			get { return orientation == ScreenOrientation.LandscapeLeft || orientation == ScreenOrientation.LandscapeRight; }
		}

		public static int width { get { return landscape ? 1920 : 1080; } }

		public static int height { get { return landscape ? 1080 : 1920; } }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;

		public const int SystemSetting = -2;
	}

	/// <summary>Off Android: creating one fails, as does every call.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { throw OffAndroid(); }

		protected static Exception OffAndroid() { return new Exception("AndroidJavaClass is only available on Android"); }

		public void Call(string methodName, params object[] args) { throw OffAndroid(); }

		public T Call<T>(string methodName, params object[] args) { throw OffAndroid(); }

		public T GetStatic<T>(string fieldName) { throw OffAndroid(); }

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
