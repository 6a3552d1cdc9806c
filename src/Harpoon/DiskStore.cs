/*
 * Stores each MetaData's DataObject as BSON in a file under Application.persistentDataPath, named
 * by its identifier, and reads it back. Get and Put report success or failure only through their
 * callbacks. Those callbacks run from finally blocks, so they fire whether or not the file
 * operation threw. The failure text stays available through GetLastError until the next call
 * clears it.
 */
namespace Harpoon {
	using System;
	using System.IO;
	using UnityEngine;

	public class DiskStore : IPersistentDataStore {
		string m_lastError = string.Empty;

		private double m_lastSave;
		public double LastSave
		{
			get { return m_lastSave; }
		}

		public bool Available {
			get { return true; }
		}

		public void Get<T>(MetaData meta, Action<MetaData, ResponseStatus> callback) where T : DataObject
		{
			m_lastError = string.Empty;
			string path = Application.persistentDataPath + "/" + meta.identifier;
			ResponseStatus responseStatus = ResponseStatus.OK;

			try { 
				using (Stream stream = File.Open(path, FileMode.Open)) 
				using (BinaryReader binReader = new BinaryReader(stream)) {
					// The whole file is read in one call, and its length is cast to int.
					meta.data = DataObject.FromBSON<T>(binReader.ReadBytes((int)binReader.BaseStream.Length));
				}
				meta.onDisk = true;
			}
			catch (Exception e) {
				m_lastError = "Data not on disk: " + path + " Exception: " + e.Message;
				responseStatus = ResponseStatus.ERROR;
			}
			finally {
				// On error, meta.data keeps what it held before and onDisk is not set.
				callback(meta, responseStatus);
			}
		}
		
		public void Put(ref MetaData meta, Action<ResponseStatus> callback)
		{
			m_lastError = string.Empty;
			ResponseStatus responseStatus = ResponseStatus.OK;
			string path = Application.persistentDataPath + "/" + meta.identifier;
			try { 
				using (Stream stream = File.Open(path, FileMode.Create)) 
				using (BinaryWriter binWriter = new BinaryWriter(stream)) {
					binWriter.Write(meta.data.ToBSON());
				}
				meta.onDisk = true;
			}
			catch (Exception e) {
				m_lastError = "Save to disk failed: " + path + " Exception: " + e.Message;
				responseStatus = ResponseStatus.ERROR;
			}
			finally {
                // LastSave is stamped even when the write failed.
                m_lastSave = Util.CurrentMillis;
				callback(responseStatus);
			}
		}

		public string GetLastError()
		{
			return m_lastError;
		}

	}
}
