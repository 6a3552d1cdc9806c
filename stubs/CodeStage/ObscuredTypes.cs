// Stand-in for the anti-cheat toolkit's obscured types, which can't be had here. Each value is kept
// XORed with a key, beside a plain decoy copy such as a memory editor would find and change; a read
// whose decoy no longer matches reports cheating to ObscuredCheatingDetector.
using System;
using System.IO;
using CodeStage.AntiCheat.Detectors;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		private static int cryptoKey = 444444;
		private int key;
		private int hiddenValue;
		private int decoy;

		/// <summary>
		/// The key that values made from now on are kept under.
		/// </summary>
		public static void SetNewCryptoKey(int newKey)
		{
			cryptoKey = newKey;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt { key = cryptoKey, hiddenValue = value ^ cryptoKey, decoy = value };
		}

		public static implicit operator int(ObscuredInt obscured)
		{
			int value = obscured.hiddenValue ^ obscured.key;
			if (value != obscured.decoy)
				ObscuredCheatingDetector.ReportCheating();
			return value;
		}
	}

	public struct ObscuredFloat
	{
		private static int cryptoKey = 230887;
		private int key;
		private int hiddenValue;
		private float decoy;

		public static void SetNewCryptoKey(int newKey)
		{
			cryptoKey = newKey;
		}

		public static implicit operator ObscuredFloat(float value)
		{
			return new ObscuredFloat { key = cryptoKey, hiddenValue = BitConverter.SingleToInt32Bits(value) ^ cryptoKey, decoy = value };
		}

		public static implicit operator float(ObscuredFloat obscured)
		{
			float value = BitConverter.Int32BitsToSingle(obscured.hiddenValue ^ obscured.key);
			if (!value.Equals(obscured.decoy))
				ObscuredCheatingDetector.ReportCheating();
			return value;
		}
	}

	public struct ObscuredBool
	{
		private static int cryptoKey = 215;
		private int key;
		private int hiddenValue;
		private bool decoy;

		public static void SetNewCryptoKey(int newKey)
		{
			cryptoKey = newKey;
		}

		public static implicit operator ObscuredBool(bool value)
		{
			return new ObscuredBool { key = cryptoKey, hiddenValue = (value ? 1 : 0) ^ cryptoKey, decoy = value };
		}

		public static implicit operator bool(ObscuredBool obscured)
		{
			bool value = (obscured.hiddenValue ^ obscured.key) != 0;
			if (value != obscured.decoy)
				ObscuredCheatingDetector.ReportCheating();
			return value;
		}
	}

	/// <summary>
	/// Booleans kept in a file each under Application.persistentDataPath; a key never set reads
	/// false.
	/// </summary>
	public static class ObscuredPrefs
	{
		public static bool GetBool(string key)
		{
			string path = PrefPath(key);
			return File.Exists(path) && File.ReadAllText(path) == "1";
		}

		public static void SetBool(string key, bool value)
		{
			File.WriteAllText(PrefPath(key), value ? "1" : "0");
		}

		private static string PrefPath(string key)
		{
			return Path.Combine(Application.persistentDataPath, "prefs." + key);
		}
	}
}

namespace CodeStage.AntiCheat.Detectors
{
	public static class ObscuredCheatingDetector
	{
		private static Action onDetection;

		/// <summary>
		/// The callback runs once, at the first read of a changed value after this call.
		/// </summary>
		public static void StartDetection(Action callback)
		{
			onDetection = callback;
		}

		internal static void ReportCheating()
		{
			Action callback = onDetection;
			onDetection = null;
			if (callback != null)
				callback();
		}
	}
}
