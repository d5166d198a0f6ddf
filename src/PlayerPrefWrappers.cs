/*
 * Three small structs each bind one PlayerPrefs key. Each reads the key with a caller-supplied
 * fallback when it is absent, writes it, or deletes it. Booleans are stored as the integers 1 and
 * 0.
 */
using UnityEngine;

public struct PlayerPrefBool
{
	private string key;

	public PlayerPrefBool(string key)
	{
		this.key = key;
	}

	public bool ValueOrDefault(bool def)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return def;
		}

		// Any stored integer other than 1 reads as false, including values written under the same
		// key by other code.
		return PlayerPrefs.GetInt(key) == 1;
	}

    public void Save(bool value)
    {
        int intValue = 0;

        if (value)
        {
            intValue = 1;
        }
        
        PlayerPrefs.SetInt(key, intValue);
    }

	public void Delete()
	{
		PlayerPrefs.DeleteKey(key);
	}
}

public struct PlayerPrefFloat
{
    private string key;

    public PlayerPrefFloat(string key)
    {
        this.key = key;
    }
    
    public float ValueOrDefault(float def)
    {
        // Checking HasKey first lets the caller's default differ from the zero PlayerPrefs falls
        // back to.
        if (!PlayerPrefs.HasKey(key))
        {
            return def;
        }

        return PlayerPrefs.GetFloat(key);
    }

    public void Save(float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }
    
    public void Delete()
    {
        PlayerPrefs.DeleteKey(key);
    }
}

public struct PlayerPrefInt
{
    private string key;

    public PlayerPrefInt(string key)
    {
        this.key = key;
    }

    public int ValueOrDefault(int def)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return def;
        }

        return PlayerPrefs.GetInt(key);
    }

    public void Save(int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public void Delete()
    {
        PlayerPrefs.DeleteKey(key);
    }
}
