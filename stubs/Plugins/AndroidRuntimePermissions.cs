// Stand-in for the Android runtime permissions plugin: the answer (to a request or a check) comes from the "permissions" setting (granted unless "refused").
using UnityEngine;

public static class AndroidRuntimePermissions
{
	public enum Permission { Denied, Granted, ShouldAsk }

	public static Permission[] RequestPermissions(params string[] permissions)
	{
		Permission answer = Engine.Setting("permissions", "granted") == "refused" ? Permission.Denied : Permission.Granted;
		Debug.Log("RequestPermissions " + string.Join(", ", permissions) + ": " + answer);
		Permission[] result = new Permission[permissions.Length];
		for (int i = 0; i < result.Length; i++) result[i] = answer;
		return result;
	}

	public static Permission[] CheckPermissions(params string[] permissions)
	{
		Permission answer = Engine.Setting("permissions", "granted") == "refused" ? Permission.Denied : Permission.Granted;
		Permission[] result = new Permission[permissions.Length];
		for (int i = 0; i < result.Length; i++) result[i] = answer;
		return result;
	}
}
