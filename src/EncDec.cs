/*
 * Encrypts and decrypts strings with Rijndael, using a key and IV that are both derived from a
 * password through PBKDF2 (Rfc2898DeriveBytes) with a fixed salt. EncryptString turns the text
 * into UTF-8, encrypts it and returns Base64. DecryptString runs those steps in reverse, so text
 * round-trips only when both calls get the same password. The two methods share
 * GenerateKeyFromPassword, so the two sides always derive the same key and IV.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using System.Text;


public class EncDec : MonoBehaviour
{
	/// <summary>
	/// 文字列を暗号化する.
	/// </summary>
	/// <param name="_sourceString">暗号化する文字列.</param>
	/// <param name="_password">暗号化に使用するパスワード.</param>
	/// <returns>暗号化された文字列.</returns>
	public static string EncryptString( string _sourceString, string _password )
	{
		// Rijndaelオブジェクトを作成
		RijndaelManaged rijndael = new RijndaelManaged();
		
		// パスワードから共有キーと初期化ベクタを作成
		byte[] key, iv;
		// With the default RijndaelManaged sizes of 256-bit key and 128-bit block, this asks for a
		// 32-byte key and a 16-byte IV.
		GenerateKeyFromPassword( _password, rijndael.KeySize, out key, rijndael.BlockSize, out iv );
		rijndael.Key = key;
		rijndael.IV = iv;

		// 文字列をバイト型配列に変換する
		byte[] sourceBytes = System.Text.Encoding.UTF8.GetBytes( _sourceString );

		// 対称暗号化オブジェクトの作成
		ICryptoTransform encryptor = rijndael.CreateEncryptor();

		// バイト型配列を暗号化する
		byte[] encryptBytes = encryptor.TransformFinalBlock( sourceBytes, 0, sourceBytes.Length );
		// The default PKCS7 padding makes the output a whole number of 16-byte blocks, so even an
		// empty string yields 16 bytes, which is 24 Base64 characters.
		encryptor.Dispose();

		//バイト型配列を文字列に変換して返す
		return Convert.ToBase64String( encryptBytes );
	}

	/// <summary>
	/// 文字列を複合化する.
	/// </summary>
	/// <param name="_sourceString">複合化する文字列.</param>
	/// <param name="_password">複合化に使用するパスワード.</param>
	/// <returns>複合化された文字列.</returns>
	public static string DecryptString( string _sourceString, string _password )
	{
		// Rijndaelオブジェクトを作成
		RijndaelManaged rijndael = new RijndaelManaged();

		// パスワードから共有キーと初期化ベクタを作成
		byte[] key, iv;
		GenerateKeyFromPassword( _password, rijndael.KeySize, out key, rijndael.BlockSize, out iv );
		rijndael.Key = key;
		rijndael.IV = iv;

		// 文字列をバイト型配列に変換する
		byte[] sourceBytes = Convert.FromBase64String( _sourceString );

		// 対称復号化オブジェクトの作成
		ICryptoTransform decriptor = rijndael.CreateDecryptor();

		// バイト型配列を復号化する
		byte[] decryptBytes = decriptor.TransformFinalBlock( sourceBytes, 0, sourceBytes.Length );
		// Input that is not Base64 makes FromBase64String throw a FormatException. A wrong
		// password usually fails the padding check and throws a CryptographicException. Neither
		// exception is caught here.
		decriptor.Dispose();

		//バイト型配列を文字列に変換して返す
		return System.Text.Encoding.UTF8.GetString( decryptBytes );	
	}
	
	/// <summary>
	/// パスワードから共有キーと初期化ベクタを生成する.
	/// </summary>
	/// <param name="_password">基になるパスワード.</param>
	/// <param name="_keySize">共有キーのサイズ（ビット）.</param>
	/// <param name="_key">作成された共有キー.</param>
	/// <param name="_blockSize">初期化ベクタのサイズ（ビット）.</param>
	/// <param name="_iv">作成された初期化ベクタ.</param>
	private static void GenerateKeyFromPassword( string _password, int _keySize, out byte[] _key, int _blockSize, out byte[] _iv )
	{
		// パスワードから共有キーと初期化ベクタを作成する
		// saltを決める
		byte[] salt = Encoding.UTF8.GetBytes("jp.co.dravito.lormerio.monsterscoin_official");
		// Rfc2898DeriveBytesオブジェクトを作成する
		Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes( _password, salt );
		//.NET Frameworkの実装では1000回PBKDF2のハッシュを繰り返すが、CryptoJSの実装では5回しか繰り返さない
		//CryptoJSに合わせて5回繰り返すようにする
		deriveBytes.IterationCount = 5;

		//共有キーと初期化ベクタを生成する
		_key = deriveBytes.GetBytes( _keySize / 8 );
		// The key and the IV come from one derived byte stream in order: the key takes the first
		// KeySize/8 bytes and the IV the next BlockSize/8 bytes. Swapping these two calls would
		// change both values and stop existing data from decrypting.
		_iv = deriveBytes.GetBytes( _blockSize / 8 );
	}
}
