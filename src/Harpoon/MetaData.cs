/*
 * Holds one stored item's payload with its bookkeeping, including the identifier that DiskStore
 * uses as the file name and flags recording whether the item reached disk or server.
 */
namespace Harpoon {
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class MetaData {
		public Dictionary<string, string> urlParameters;
		public string identifier;
		public string endpoint;
		public DateTime lastUpdated;
		public double timePlayed;
		public bool onDisk;
		public bool onServer;
		public DataObject data;
		
		/// <summary>
		/// onDisk and onServer are left false here; the stores set them.
		/// </summary>
		public MetaData(string identifier, DataObject data, double timePlayed, DateTime lastUpdated, string endpoint=null, Dictionary<string, string> urlParameters=null) {
			this.identifier = identifier;
			this.endpoint = endpoint;
			this.timePlayed = timePlayed;
			this.lastUpdated = lastUpdated;
			this.data = data;
			this.urlParameters = urlParameters;
		}
	}
}
