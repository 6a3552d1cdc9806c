namespace Harpoon {
	using System;

	/// <summary>
	/// A place that keeps data objects, each under its metadata's identifier.
	/// </summary>
	public interface IPersistentDataStore {
		double LastSave { get; }
		bool Available { get; }
		void Get<T>(MetaData meta, Action<MetaData, ResponseStatus> callback) where T : DataObject;
		void Put(ref MetaData meta, Action<ResponseStatus> callback);
		string GetLastError();
	}
}
