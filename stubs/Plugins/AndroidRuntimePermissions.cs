// Stand-in for the Android runtime permissions plugin: the answer (to a request or a check) comes from the "permissions" setting (granted unless "refused").
using UnityEngine;

public static class AndroidRuntimePermissions
{
	public enum Permission { Denied, Granted, ShouldAsk }

	public static Permission[] RequestPermissions(params string[] permissions)
	{
		Debug.Log("RequestPermissions " + string.Join(", ", permissions) + ": " + Answer());
		return CheckPermissions(permissions);
	}

	public static Permission[] CheckPermissions(params string[] permissions)
	{
		Permission[] result = new Permission[permissions.Length];
		for (int i = 0; i < result.Length; i++) result[i] = Answer();
		return result;
	}

	static Permission Answer() { return Engine.Setting("permissions", "granted") == "refused" ? Permission.Denied : Permission.Granted; }
}
