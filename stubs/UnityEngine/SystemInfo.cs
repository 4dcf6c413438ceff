// Stand-in for UnityEngine.SystemInfo (the Unity engine is not available here): the device's id and name come
// from the environment variables UNITY_DEVICE_ID and UNITY_DEVICE_NAME, else from the machine name.
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable ("UNITY_DEVICE_ID") ?? Environment.MachineName; } }
		public static string deviceName { get { return Environment.GetEnvironmentVariable ("UNITY_DEVICE_NAME") ?? Environment.MachineName; } }
	}
}
