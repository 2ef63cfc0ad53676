/*
 * Checks small helpers, one per test: decimal digit counting, a round trip through the title
 * component's cipher, timeout_check's serializer, whose binder refuses a type outside its allowed
 * set, JSON saves by name under the persistent data path, and Unix time conversions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using Xunit;

public class CommonTests : GameTest
{
	[Fact]
	public void Digit_counts_decimal_digits()
	{
		Assert.Equal(1, start.Digit(0));
		Assert.Equal(1, start.Digit(9));
		Assert.Equal(2, start.Digit(10));
		Assert.Equal(5, start.Digit(12345));
	}

	[Fact]
	public void Title_cipher_gives_back_the_text()
	{
		var t = new GameObject("t").AddComponent<title>();
		const string key = "REPLACE_WITH_32_CHAR_SECRET_KEY_", iv = "REPLACE_WITH_32_CHAR_SECRET_IV__";
		var sealed_ = t.EncryptRJ256(key, iv, "12345678");
		Assert.NotEqual("12345678", sealed_);
		// TrimEnd drops trailing '\0' chars before the compare, so padding after the text does not
		// fail it.
		Assert.Equal("12345678", t.DecryptRJ256(key, iv, sealed_).TrimEnd('\0'));
	}

	[Fact]
	public void Timeout_request_survives_serialization_and_binder_refuses_other_types()
	{
		var post = new Dictionary<string, string> { { "uuid", "abc" }, { "gia", "800" } };
		var back = timeout_check.Deserialize<Dictionary<string, string>>(timeout_check.Serialize(post));
		Assert.Equal(post, back);
		var outside = timeout_check.Serialize(new Version(1, 2));
		Assert.Throws<SerializationException>(() => timeout_check.Deserialize<object>(outside));
	}

	[Fact]
	public void JsonSerializer_saves_and_loads_by_name()
	{
		// Each test gets a fresh data folder, so nothing is saved under this name beforehand.
		Assert.Null(JsonSerializer.Load("users"));
		JsonSerializer.Save(new Dictionary<string, object> { { "uuid", "u-1" } }, "users");
		Assert.Equal("u-1", JsonSerializer.Load("users")["uuid"] as string);
		Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/Data/users"));
	}

	[Fact]
	public void TimeUtil_conversions_agree()
	{
		var when = new DateTime(2018, 11, 6, 12, 30, 0);
		// The expected seconds match the time read as UTC, with no local offset.
		Assert.Equal(1541507400L, TimeUtil.GetUnixTime(when));
		Assert.Equal(when, TimeUtil.GetDateTime(TimeUtil.GetUnixTime(when)));
	}
}
