/*
 * Checks that the Profile setters and getters round-trip each kind of value through encrypted
 * PlayerPrefs entries, and that a missing entry, or one whose stored value Profile cannot read,
 * comes back as 0, false or an empty string.
 */
using UnityEngine;
using Xunit;

public class ProfileTests
{
	[Fact]
	public void Job14_EachKindIsKeptEncryptedAndReadBack()
	{
		World.Load("1-Start");
		Profile.setInt("BestScore", 1234);
		Profile.setFloat("Volume", 0.5f);
		Profile.setBool("Sound", true);
		Profile.setString("Name", "rider");
		Assert.Equal(1234, Profile.getInt("BestScore"));
		Assert.Equal(0.5f, Profile.getFloat("Volume"));
		Assert.True(Profile.getBool("Sound"));
		Assert.Equal("rider", Profile.getString("Name"));
		// Neither the key nor the value is stored as plain text.
		Assert.Equal(string.Empty, PlayerPrefs.GetString("BestScore"));
		Assert.NotEqual("rider", PlayerPrefs.GetString(DataEncryption.Encrypt("Name")));
	}

	[Fact]
	public void MissingOrForeignEntriesReadAsNothing()
	{
		World.Load("1-Start");
		// An unknown key reads as the default for its kind.
		Assert.Equal(0, Profile.getInt("Missing"));
		Assert.False(Profile.getBool("Missing"));
		Assert.Equal(string.Empty, Profile.getString("Missing"));
		// The key is stored encrypted as Profile would store it, but the value is plain text.
		PlayerPrefs.SetString(DataEncryption.Encrypt("Foreign"), "not ours");
		// The value decrypts to text that is not a number, so getInt returns 0 instead of
		// throwing.
		PlayerPrefs.SetString(DataEncryption.Encrypt("Text"), DataEncryption.Encrypt("abc"));
		Assert.Equal(0, Profile.getInt("Foreign"));
		Assert.Equal(0f, Profile.getFloat("Foreign"));
		Assert.Equal(string.Empty, Profile.getString("Foreign"));
		Assert.Equal(0, Profile.getInt("Text"));
	}
}
