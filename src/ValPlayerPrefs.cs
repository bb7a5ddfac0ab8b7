/*
 * Wraps EncPlayerPrefs so each stored int, float or string gets two companion entries: an MD5 tag
 * under key_data and a salt index under key_count. A read returns the caller's default when that
 * tag no longer matches the stored value. Keys starting with the permanent prefix, compared
 * ignoring case, are also mirrored into three in-memory tables. Save writes those tables,
 * binary-serialized and DES-encrypted, to a file under the persistent data path, and the static
 * constructor reloads that file. DeleteAllExceptPermanentKeys wipes EncPlayerPrefs, then writes
 * the mirrored entries back with fresh tags and saves. The permanent file is rewritten only by
 * Save.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using TabTale.Plugins.Ads;
using TabTale.Plugins.PSDK;
using UnityEngine;

public sealed class ValPlayerPrefs
{
	private static readonly string LogOutputPrefix = "ValPlayerPrefs - ";
	
	/// <summary>
	/// Part of every tag input in SaveEncryption and CheckEncryption; changing it invalidates every
	/// stored tag, so reads fall back to defaults.
	/// </summary>
	private static readonly string PrivateKey = "PRIVATE_KEY_PLACEHOLDER";

	/// <summary>
	/// DES takes an 8-byte key and IV, and both arrays come from ASCII text, so each string must
	/// stay exactly eight characters or setting Key or IV throws.
	/// </summary>
	private static readonly byte[] _permanentEntryCryptoKey = Encoding.ASCII.GetBytes("KEY_PHDR");

	private static readonly byte[] _permanentEntryCryptoIV = Encoding.ASCII.GetBytes("IV__PHDR");

	/// <summary>
	/// Save writes here first and then moves the result over PermanentEntriesFilePath, so a write
	/// that throws leaves the previous file in place.
	/// </summary>
	private static string TempPermanentEntriesFilePath = Application.persistentDataPath + "/tempPKeyData.bin";

	private static string PermanentEntriesFilePath = Application.persistentDataPath + "/PKeyData.bin";

	/// <summary>
	/// Matched with StartsWith, ignoring case under the current culture, so both "permanentScore"
	/// and "PERMANENT_x" are mirrored.
	/// </summary>
	public static string PermanentKeyPrefix = "Permanent";

	/// <summary>
	/// Load and save read this same flag, so a file written with one setting cannot be read with
	/// the other.
	/// </summary>
	private static readonly bool PerfromPermanentEntryEncryption = true;

	/// <summary>
	/// Section names inside the serialized outer Hashtable; renaming one means an existing file's
	/// section is skipped on load.
	/// </summary>
	private static readonly string PermanentEntryIntKey = "Int";

	private static readonly string PermanentEntryFloatKey = "Float";

	private static readonly string PermanentEntryStringKey = "String";

	/// <summary>
	/// The type name is part of the tag input, so the same key and text tagged under another type
	/// fails validation.
	/// </summary>
	private static readonly string IntEncryptionType = "int";

	private static readonly string FloatEncryptionType = "float";

	private static readonly string StringEncryptionType = "string";

	/// <summary>
	/// Concatenated into every tag input right after PrivateKey; nothing in this class reassigns
	/// it.
	/// </summary>
	private static string _deviceIdKey = "deIdKeyNilSet";

	/// <summary>
	/// When true, both load and save log every mirrored entry.
	/// </summary>
	private static bool _logPermanentEntries = false;

	/// <summary>
	/// Salt pool: SaveEncryption picks a random entry and stores its index under key_count, so
	/// reordering or removing entries breaks existing tags, while appending keeps old indices
	/// valid.
	/// </summary>
	public static string[] _encryptionKeys = new string[18]
	{
		"SALT_PLACEHOLDER_01", "SALT_PLACEHOLDER_02", "SALT_PLACEHOLDER_03", "SALT_PLACEHOLDER_04", "SALT_PLACEHOLDER_05", "SALT_PLACEHOLDER_06", "SALT_PLACEHOLDER_07", "SALT_PLACEHOLDER_08", "SALT_PLACEHOLDER_09", "SALT_PLACEHOLDER_10",
		"SALT_PLACEHOLDER_11", "SALT_PLACEHOLDER_12", "SALT_PLACEHOLDER_13", "SALT_PLACEHOLDER_14", "SALT_PLACEHOLDER_15", "SALT_PLACEHOLDER_16", "SALT_PLACEHOLDER_17", "SALT_PLACEHOLDER_18"
	};

	/// <summary>
	/// Mirrors keyed by the full key; LoadPermanentEntries replaces these table references rather
	/// than merging into them.
	/// </summary>
	private static Hashtable _permanentIntEntries = new Hashtable();

	private static Hashtable _permanentFloatEntries = new Hashtable();

	private static Hashtable _permanentStringEntries = new Hashtable();

	/// <summary>
	/// Runs on first use of the class; a missing file leaves the tables empty, and any exception
	/// from reading the file surfaces as a TypeInitializationException.
	/// </summary>
	static ValPlayerPrefs()
	{
		LoadPermanentEntries();
	}

	public static void LoadPermanentEntries()
	{
		if (!File.Exists(PermanentEntriesFilePath))
		{
			Debug.Log("No permanent entries file found. Permanent entry load skipped.");
		}
		else
		{
			using (Stream stream = File.OpenRead(PermanentEntriesFilePath))
			{
				Hashtable hashtable;
				// Decrypted bytes are copied into a MemoryStream in 4 KB chunks and rewound to
				// position 0 before deserializing.
				if (PerfromPermanentEntryEncryption)
				{
					using (DESCryptoServiceProvider transform = new DESCryptoServiceProvider
					{
						Key = _permanentEntryCryptoKey,
						IV = _permanentEntryCryptoIV
					})
					{
						using (CryptoStream stream2 = new CryptoStream(stream, transform.CreateDecryptor(), CryptoStreamMode.Read))
						{
							using (MemoryStream serializationStream = new MemoryStream())
							{
								byte[] buffer = new byte[4096];
								int read;
								while ((read = stream2.Read(buffer, 0, buffer.Length)) > 0)
								{
									serializationStream.Write(buffer, 0, read);
								}
								serializationStream.Position = 0;
								BinaryFormatter binaryFormatter = new BinaryFormatter();
								hashtable = (binaryFormatter.Deserialize(serializationStream) as Hashtable);
							}
						}
					}
				}
				else
				{
					BinaryFormatter binaryFormatter2 = new BinaryFormatter();
					hashtable = (binaryFormatter2.Deserialize(stream) as Hashtable);
				}
				// Each table is replaced only when its section exists; an absent section keeps the
				// current table.
				if (hashtable.ContainsKey(PermanentEntryIntKey))
				{
					_permanentIntEntries = (hashtable[PermanentEntryIntKey] as Hashtable);
				}
				if (hashtable.ContainsKey(PermanentEntryFloatKey))
				{
					_permanentFloatEntries = (hashtable[PermanentEntryFloatKey] as Hashtable);
				}
				if (hashtable.ContainsKey(PermanentEntryStringKey))
				{
					_permanentStringEntries = (hashtable[PermanentEntryStringKey] as Hashtable);
				}
			}
		}
		if (_logPermanentEntries)
		{
			LogPermanentEntries("LoadPermanentEntries");
		}
	}

	/// <summary>
	/// Hex pairs such as "A1-0B-…" are joined and lowercased to "a10b…", giving a 32-character
	/// string.
	/// </summary>
	public static string ComputeMD5String(string data)
	{
		string result = string.Empty;
		using (MD5CryptoServiceProvider mD5CryptoServiceProvider = new MD5CryptoServiceProvider())
		{
			byte[] value = mD5CryptoServiceProvider.ComputeHash(Encoding.UTF8.GetBytes(data));
			result = BitConverter.ToString(value).Replace("-", string.Empty).PadLeft(32, '0')
				.ToLower();
		}
		return result;
	}

	/// <summary>
	/// The tag input is "Coins_int_" + PrivateKey + _deviceIdKey + "_" + salt + "_5" for key
	/// "Coins", type "int" and value 5; the salt index goes to key_count so CheckEncryption can
	/// rebuild the same string.
	/// </summary>
	public static void SaveEncryption(string key, string type, string value)
	{
		int num = UnityEngine.Random.Range(0, _encryptionKeys.Length);
		EncPlayerPrefs.SetString(key + "_data", ComputeMD5String(key + "_" + type + "_" + PrivateKey + _deviceIdKey + "_" + _encryptionKeys[num] + "_" + value));
		EncPlayerPrefs.SetInt(key + "_count", num);
	}

	/// <summary>
	/// Missing companion entries or an index outside the salt pool give false, and the getters then
	/// return their default.
	/// </summary>
	public static bool CheckEncryption(string key, string type, string value)
	{
		bool result = false;
		if (EncPlayerPrefs.HasKey(key + "_count") && EncPlayerPrefs.HasKey(key + "_data"))
		{
			int index = EncPlayerPrefs.GetInt(key + "_count");
			if (index >= 0 && index < _encryptionKeys.Length)
			{
				string str = ComputeMD5String(key + "_" + type + "_" + PrivateKey + _deviceIdKey + "_" + _encryptionKeys[index] + "_" + value);
				result = (EncPlayerPrefs.GetString(key + "_data") == str);
			}
			else
			{
				Debug.LogError("Invalid count value encountered. Key: " + key + " Index: " + index);
			}
		}
		return result;
	}

	/// <summary>
	/// The type a key was stored under is not tracked, so the key is removed from all three
	/// mirrors.
	/// </summary>
	private static void DeletePermanentKey(string key)
	{
		_permanentFloatEntries.Remove(key);
		_permanentIntEntries.Remove(key);
		_permanentStringEntries.Remove(key);
	}

	/// <summary>
	/// Floats are tagged from floor(value*1000) exactly as SetFloat does, so GetFloat validates
	/// them after the restore; the closing Save rewrites the permanent file.
	/// </summary>
	private static void RestorePermanentKeys()
	{
		string text = string.Empty;
		foreach (DictionaryEntry permanentFloatEntry in _permanentFloatEntries)
		{
			float num = (float)permanentFloatEntry.Value;
			text = permanentFloatEntry.Key.ToString();
			EncPlayerPrefs.SetFloat(text, num);
			SaveEncryption(text, FloatEncryptionType, Mathf.Floor(num * 1000f).ToString());
		}
		foreach (DictionaryEntry permanentIntEntry in _permanentIntEntries)
		{
			int num2 = (int)permanentIntEntry.Value;
			text = permanentIntEntry.Key.ToString();
			EncPlayerPrefs.SetInt(text, num2);
			SaveEncryption(text, IntEncryptionType, num2.ToString());
		}
		foreach (DictionaryEntry permanentStringEntry in _permanentStringEntries)
		{
			string text2 = permanentStringEntry.Value.ToString();
			text = permanentStringEntry.Key.ToString();
			EncPlayerPrefs.SetString(text, text2);
			SaveEncryption(text, StringEncryptionType, text2);
		}
		Save();
	}

	/// <summary>
	/// Clears memory only; the file keeps its entries until the next Save.
	/// </summary>
	private static void DeleteAllPermanentKey()
	{
		_permanentFloatEntries.Clear();
		_permanentIntEntries.Clear();
		_permanentStringEntries.Clear();
	}

	/// <summary>
	/// Nests the three tables under their section names in one outer Hashtable, serializes it, and
	/// replaces the file through the temp path.
	/// </summary>
	private static void SavePermanentKeysList()
	{
		if (_logPermanentEntries)
		{
			LogPermanentEntries("SavePermanentKeysList");
		}
		Hashtable hashtable = new Hashtable();
		hashtable.Add(PermanentEntryIntKey, _permanentIntEntries);
		hashtable.Add(PermanentEntryFloatKey, _permanentFloatEntries);
		hashtable.Add(PermanentEntryStringKey, _permanentStringEntries);
		Hashtable graph = hashtable;
		using (Stream stream = File.Create(TempPermanentEntriesFilePath))
		{
		if (PerfromPermanentEntryEncryption)
		{
			using (DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider())
			{
				dESCryptoServiceProvider.Key = _permanentEntryCryptoKey;
                dESCryptoServiceProvider.IV = _permanentEntryCryptoIV;
				ICryptoTransform transform = dESCryptoServiceProvider.CreateEncryptor();
				using (CryptoStream cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Write))
				{
					using (MemoryStream memoryStream = new MemoryStream())
					{
						BinaryFormatter binaryFormatter = new BinaryFormatter();
						// The graph is serialized to memory first and written through the
						// encryptor in one call; FlushFinalBlock then emits the final padded DES
						// block before the file closes.
						binaryFormatter.Serialize(memoryStream, graph);
						byte[] array = memoryStream.ToArray();
						cryptoStream.Write(array, 0, array.Length);
						cryptoStream.FlushFinalBlock();
					}
				}
			}
		}
		else
		{
			BinaryFormatter binaryFormatter2 = new BinaryFormatter();
			binaryFormatter2.Serialize(stream, graph);
			}
		}
		// The two-argument File.Move throws when the target exists, so the old file is deleted
		// first.
		if (File.Exists(PermanentEntriesFilePath))
		{
			File.Delete(PermanentEntriesFilePath);
		}
		File.Move(TempPermanentEntriesFilePath, PermanentEntriesFilePath);
		File.Delete(TempPermanentEntriesFilePath);
	}

	/// <summary>
	/// A permanent-prefixed key is also mirrored in memory, but it reaches the file only on Save.
	/// </summary>
	public static void SetInt(string key, int value)
	{
		EncPlayerPrefs.SetInt(key, value);
		SaveEncryption(key, IntEncryptionType, value.ToString());
		if (key.StartsWith(PermanentKeyPrefix, StringComparison.CurrentCultureIgnoreCase))
		{
			_permanentIntEntries[key] = value;
		}
	}

	public static void SetFloat(string key, float value)
	{
		EncPlayerPrefs.SetFloat(key, value);
		// Only floor(value*1000) is tagged, so 1.2345 is tagged as "1234" and only three decimals
		// take part in the check.
		SaveEncryption(key, FloatEncryptionType, Mathf.Floor(value * 1000f).ToString());
		if (key.StartsWith(PermanentKeyPrefix, StringComparison.CurrentCultureIgnoreCase))
		{
			_permanentFloatEntries[key] = value;
		}
	}

	public static void SetString(string key, string value)
	{
		EncPlayerPrefs.SetString(key, value);
		SaveEncryption(key, StringEncryptionType, value);
		if (key.StartsWith(PermanentKeyPrefix, StringComparison.CurrentCultureIgnoreCase))
		{
			_permanentStringEntries[key] = value;
		}
	}

	public static int GetInt(string key)
	{
		return GetInt(key, 0);
	}

	public static float GetFloat(string key)
	{
		return GetFloat(key, 0f);
	}

	public static string GetString(string key)
	{
		return GetString(key, string.Empty);
	}

	/// <summary>
	/// A missing key returns the default without any check; a present key whose tag fails also
	/// returns the default and logs.
	/// </summary>
	public static int GetInt(string key, int defaultValue)
	{
		int num = defaultValue;
		if (EncPlayerPrefs.HasKey(key))
		{
			num = EncPlayerPrefs.GetInt(key);
			if (!CheckEncryption(key, IntEncryptionType, num.ToString()))
			{
				Debug.Log("Int encryption validation failed! Returning default value. Key: " + key);
				num = defaultValue;
			}
		}
		return num;
	}

	public static float GetFloat(string key, float defaultValue)
	{
		float num = defaultValue;
		if (EncPlayerPrefs.HasKey(key))
		{
			num = EncPlayerPrefs.GetFloat(key);
			// Rebuilds the same floor(value*1000) text as SetFloat, so a float read back unchanged
			// validates.
			if (!CheckEncryption(key, FloatEncryptionType, Mathf.Floor(num * 1000f).ToString()))
			{
				Debug.Log("Float encryption validation failed! Returning default value. Key: " + key);
				num = defaultValue;
			}
		}
		return num;
	}

	public static string GetString(string key, string defaultValue)
	{
		string text = defaultValue;
		if (EncPlayerPrefs.HasKey(key))
		{
			text = EncPlayerPrefs.GetString(key);
			if (!CheckEncryption(key, StringEncryptionType, text))
			{
				Debug.Log("String encryption validation failed! Returning default value. Key: " + key);
				text = defaultValue;
			}
		}
		return text;
	}

	/// <summary>
	/// Checks only the raw key, so this can be true while the getters return the default for a
	/// failed tag.
	/// </summary>
	public static bool HasKey(string key)
	{
		return EncPlayerPrefs.HasKey(key);
	}

	/// <summary>
	/// Removes the value, both companion entries and any mirror entry; the permanent file still
	/// holds the key until Save.
	/// </summary>
	public static void DeleteKey(string key)
	{
		EncPlayerPrefs.DeleteKey(key);
		EncPlayerPrefs.DeleteKey(key + "_data");
		EncPlayerPrefs.DeleteKey(key + "_count");
		DeletePermanentKey(key);
	}

	/// <summary>
	/// Mirrored entries, including any set since the last Save, are written back after the wipe and
	/// saved immediately.
	/// </summary>
	public static void DeleteAllExceptPermanentKeys()
	{
		EncPlayerPrefs.DeleteAll();
		RestorePermanentKeys();
	}

	/// <summary>
	/// Save is not called here, so the permanent file keeps its old entries and
	/// LoadPermanentEntries restores them on a later start unless Save runs first.
	/// </summary>
	public static void DeleteAll()
	{
		EncPlayerPrefs.DeleteAll();
		DeleteAllPermanentKey();
	}

	/// <summary>
	/// Prefs are saved first, then the permanent file is rewritten from the current mirrors, which
	/// are empty after DeleteAll.
	/// </summary>
	public static void Save()
	{
		EncPlayerPrefs.Save();
		SavePermanentKeysList();
	}

	private static void LogPermanentEntries(string location)
	{
		// The casts assume each table holds only values of its own type, as the setters and the
		// loader place them.
		foreach (DictionaryEntry permanentFloatEntry in _permanentFloatEntries)
		{
			Debug.Log(location + " Float - Key: " + permanentFloatEntry.Key + " Value " + (float)permanentFloatEntry.Value);
		}
		foreach (DictionaryEntry permanentIntEntry in _permanentIntEntries)
		{
			Debug.Log(location + " Int - Key: " + permanentIntEntry.Key + " Value " + (int)permanentIntEntry.Value);
		}
		foreach (DictionaryEntry permanentStringEntry in _permanentStringEntries)
		{
			Debug.Log(location + " String - Key: " + permanentStringEntry.Key + " Value " + permanentStringEntry.Value);
		}
	}
}
