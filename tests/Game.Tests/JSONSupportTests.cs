/*
 * Checks JSONObject and JSONArray: values written out and parsed back, arrays read into game
 * classes, and the difference between a missing key and a null one. It also checks which getters
 * swallow bad conversions, the empty results that invalid or wrongly shaped input gives, and how
 * arrays treat indexes that are out of range or hold the wrong type.
 */
using System;
using System.Collections.Generic;
using Xunit;

/// <summary>
/// JSONObject and JSONArray over the MiniJSON stand-in.
/// </summary>
public class JSONSupportTests
{
	[Fact]
	public void ObjectIsWrittenAndReadBack()
	{
		JSONObject inner = new JSONObject();
		inner.set("flag", true);
		JSONObject obj = new JSONObject();
		// Embedded quotes must survive writing and reading.
		obj.set("name", "Ann \"A\"");
		obj.set("count", 7);
		// Above the int range, so getLong must keep all of it.
		obj.set("big", 5000000000L);
		obj.set("ratio", 1.5f);
		obj.set("inner", inner);
		obj.set("tags", JSONArray.toArray(new List<string> { "a", "b" }));
		obj.set("ids", JSONArray.toArray(new List<int> { 3, 4 }));
		// A list of game objects is written as an array of objects, read back below by index.
		obj.set("results", new List<SolverLevelResult> { new SolverLevelResult { moves = 2, score = 90 } });

		JSONObject back = JSONObject.createFromString(obj.ToString());
		Assert.Equal("Ann \"A\"", back.getString("name"));
		Assert.Equal(7, back.getInt("count"));
		Assert.Equal(5000000000L, back.getLong("big"));
		Assert.Equal(1.5f, back.getFloat("ratio"));
		Assert.True(back.getObject("inner").getBool("flag"));
		Assert.Equal(new List<string> { "a", "b" }, JSONArray.readString(back.getArray("tags")));
		Assert.Equal(new List<int> { 3, 4 }, JSONArray.readInt(back.getArray("ids")));
		Assert.Equal(90, back.getArray("results").getObject(0).getInt("score"));
	}

	[Fact]
	public void ArrayOfObjectsIsReadIntoGameClasses()
	{
		// The second element has no "tid".
		JSONArray arr = new JSONArray("[{\"pid\":\"p1\",\"tid\":\"t1\"},{\"pid\":\"p2\"}]");
		List<PaymentsManager.PaymentResult> list = JSONArray.read<PaymentsManager.PaymentResult>(arr);
		Assert.Equal(2, list.Count);
		// Keys pid and tid fill paymentId and transactionId; a missing key leaves the field null.
		Assert.Equal("t1", list[0].transactionId);
		Assert.Equal("p2", list[1].paymentId);
		Assert.Null(list[1].transactionId);
		// A null array reads as an empty list, not null.
		Assert.Empty(JSONArray.read<PaymentsManager.PaymentResult>(null));
	}

	[Fact]
	public void MissingAndNullKeysDiffer()
	{
		JSONObject obj = new JSONObject("{\"none\":null,\"text\":\"abc\",\"list\":[1]}");
		// A missing key gives null from get, but a key whose value is null gives a wrapper whose
		// toObject is null.
		Assert.Null(obj.get("missing"));
		Assert.NotNull(obj.get("none"));
		Assert.Null(obj.get("none").toObject());
		Assert.Null(obj.getString("missing"));
		// Typed getters on a missing key give the type's default.
		Assert.Equal(0, obj.getInt("missing"));
		Assert.Equal(0L, obj.getLong("missing"));
		Assert.False(obj.getBool("missing"));
		Assert.Null(obj.getArray("missing"));
		// Asking for the wrong shape gives null: an object from an array value, an array from a
		// string.
		Assert.Null(obj.getObject("list"));
		Assert.Null(obj.getArray("text"));
		Assert.NotNull(obj.get("list").toArray());
	}

	[Fact]
	public void OnlyGetIntSwallowsConversionErrors()
	{
		JSONObject obj = new JSONObject("{\"text\":\"abc\"}");
		// "abc" gives 0 from getInt, while the float, long and bool getters throw.
		Assert.Equal(0, obj.getInt("text"));
		Assert.Throws<FormatException>(() => obj.getFloat("text"));
		Assert.Throws<FormatException>(() => obj.getLong("text"));
		Assert.Throws<FormatException>(() => obj.getBool("text"));
	}

	[Theory]
	[InlineData(null)]
	[InlineData("")]
	[InlineData("{\"a\":")]
	[InlineData("[1,2]")]
	public void InvalidOrNonObjectJsonGivesEmptyObject(string json)
	{
		// Null, empty, cut-off input and an array all give an object with no keys that writes as
		// "{}".
		JSONObject obj = new JSONObject(json);
		Assert.Empty(obj.Keys);
		Assert.Equal("{}", obj.ToString());
	}

	[Theory]
	[InlineData(null)]
	[InlineData("")]
	[InlineData("[1,")]
	[InlineData("{\"a\":1}")]
	public void InvalidOrNonArrayJsonGivesEmptyArray(string json)
	{
		// Null, empty, cut-off input and an object all give an array with no elements that writes
		// as "[]".
		JSONArray arr = new JSONArray(json);
		Assert.Equal(0, arr.Count);
		Assert.Equal("[]", arr.ToString());
	}

	[Fact]
	public void ArrayIndexRules()
	{
		JSONArray arr = new JSONArray("[1,\"a\",{\"k\":2},[3]]");
		Assert.Equal(1, arr.getInt(0));
		// Element 1 is a string, so getInt gives 0; element 0 is a number, so getString gives
		// null.
		Assert.Equal(0, arr.getInt(1));
		Assert.Equal("a", arr.getString(1));
		Assert.Null(arr.getString(0));
		Assert.Equal(2, arr.getObject(2).getInt("k"));
		Assert.Null(arr.getObject(0));
		Assert.Equal(3, arr.getArray(3).getInt(0));
		// Index 4 is past the four elements. getString gives "" there, not null, getInt gives 0,
		// and the object and array getters give null.
		Assert.Equal("", arr.getString(4));
		Assert.Equal(0, arr.getInt(4));
		Assert.Null(arr.getObject(4));
		Assert.Null(arr.getArray(4));
		// A negative index throws instead of falling back.
		Assert.Throws<ArgumentOutOfRangeException>(() => arr.getLong(-1));
	}
}
