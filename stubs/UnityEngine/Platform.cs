// A stand-in for the Unity engine: the phone's Java bridge and the social platform's sign-in.
// Neither reaches a phone or a service: each call is printed, so a share shows the text the game made.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) : this(className)
		{
			Print("new " + className, args);
		}

		internal AndroidJavaObject(string className)
		{
			this.className = className;
		}

		static void Print(string call, object[] args) =>
			Console.WriteLine($"java: {call}({string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : a?.ToString()))})");

		// A field's value or a call's result stands for itself by name.
		T Result<T>(string member)
		{
			var path = className + "." + member;
			if (typeof(T) == typeof(string))
				return (T)(object)path;
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(path) : default;
		}

		public void Call(string method, params object[] args) => Print(className + "." + method, args);

		public T Call<T>(string method, params object[] args)
		{
			Print(className + "." + method, args);
			return Result<T>(method);
		}

		public T CallStatic<T>(string method, params object[] args) => Call<T>(method, args);

		public T GetStatic<T>(string field) => Result<T>(field);

		public override string ToString() => className;
	}

	public sealed class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	// The sign-in service's plain stand-in: the local player signs in and the answer is true.
	public sealed class LocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			Console.WriteLine("Play Games: local player signed in");
			callback(true);
		}
	}

	public static class Social
	{
		public static LocalUser localUser { get; } = new LocalUser();

		public static void ShowLeaderboardUI() => Console.WriteLine("Play Games: leaderboards view opened");
		public static void ShowAchievementsUI() => Console.WriteLine("Play Games: achievements view opened");
	}
}
