namespace Harpoon {
	using System;
	using UnityEngine;

	/// <summary>
	/// Loads and saves data objects through the disk store, the one store the game has.
	/// </summary>
	public static class DataService {
		private static IPersistentDataStore diskStore = new DiskStore();

		/// <summary>
		/// Hands the stored object to the callback, or null when it is not read from disk or
		/// nothing is stored there.
		/// </summary>
		public static void Get<T>(string identifier, string endpoint, bool fromDisk, Action<T> callback) where T : DataObject {
			if (!fromDisk || !diskStore.Available) {
				callback(null);
				return;
			}

			MetaData meta = new MetaData(identifier, null, 0, DateTime.Now, endpoint);
			diskStore.Get<T>(meta, (result, status) => callback(status == ResponseStatus.OK ? (T)result.data : null));
		}

		/// <summary>
		/// Writes the data to disk; the callback runs whether or not the write worked.
		/// </summary>
		public static void Save(string identifier, DataObject data, Action callback, double timePlayed, string endpoint) {
			MetaData meta = new MetaData(identifier, data, timePlayed, DateTime.Now, endpoint);
			diskStore.Put(ref meta, status => {
				if (status == ResponseStatus.ERROR)
					Debug.LogWarning(diskStore.GetLastError());
				callback();
			});
		}
	}
}
