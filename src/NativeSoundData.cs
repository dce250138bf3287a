/*
 * Keeps sound-effect entries in a shared instance that is created on first use: SetSEData appends
 * entries built from dictionaries, and GetData finds them by file name.
 */
using System.Collections.Generic;

public class NativeSoundData {

	public NativeSoundData.Data mData;

	private static NativeSoundData instance;

	public NativeSoundData()
	{
		this.mData = new NativeSoundData.Data();
	}

	public static NativeSoundData Instance
	{
		get
		{
			if ( instance == null ) instance = new NativeSoundData();
			return instance;
		}
	}

	public NativeSoundData.SEData GetData( string fileName )
	{
		foreach ( NativeSoundData.SEData d in this.mData.SEDataList )
		{
			// Returns the first match, so a duplicate file name added later is never returned.
			if ( d.fileName == fileName ) return d;
		}
		// An unknown name gets a fresh entry with a null name and zero length and volume, not
		// null.
		return new NativeSoundData.SEData();
	}

	public void SetSEData( List<object> sounds )
	{
		foreach ( Dictionary<string,object> o in sounds )
		{
			NativeSoundData.SEData d = new NativeSoundData.SEData();
			d.fileName = o["file_name"].ToString();
			// A missing key throws, and float.Parse reads numbers in the current culture's format.
			d.length = float.Parse( o["length"].ToString() );
			d.volume = float.Parse( o["fade_volume"].ToString() );
			// Entries are appended, so repeated calls add to the list.
			this.mData.SEDataList.Add( d );
		}
	}

	public class Data
	{
		public List<NativeSoundData.SEData> SEDataList;

		public Data()
		{
			this.SEDataList = new List<NativeSoundData.SEData>();
		}
	}

	public class SEData
	{
		public string fileName;
		public float length;
		public float volume;
	}

// BGM              //

	public enum BGMType {
		START,
		MAX
	};
}
