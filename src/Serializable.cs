/*
 * Stores any object by binary-serializing it, Base64-encoding the bytes and saving the text in
 * PlayerPrefs under a key. Loaddata reverses this into the caller's ref variable, and SaveComplete
 * flushes PlayerPrefs. The stream, formatter and string are static and shared by every call.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

public class Serializable  {

    private static System.IO.MemoryStream mMemoryStream = new System.IO.MemoryStream();
    private static System.Runtime.Serialization.Formatters.Binary.BinaryFormatter mBinaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
	
	private static string mString;

	public static void SaveData<T>( string _saveKey, T _saveData ){
		mMemoryStream = new MemoryStream();
		mBinaryFormatter.Serialize( mMemoryStream, _saveData );
		mString = System.Convert.ToBase64String( mMemoryStream.ToArray() );
		PlayerPrefs.SetString( _saveKey, mString );
    }

    public static void Loaddata<T>( string _saveKey, ref T _saveData ){
		mMemoryStream = new MemoryStream( System.Convert.FromBase64String( PlayerPrefs.GetString( _saveKey ) ) );
		// The cast throws InvalidCastException when the stored object is not a T.
		_saveData = ( T )( mBinaryFormatter.Deserialize( mMemoryStream ) );
    }

    public static void SaveComplete(){
        PlayerPrefs.Save();
    }
}
