using System;
using System.Text.Json;

/// <summary>
/// The JSON reader the network handlers and COfflineData parse replies with. Its library never
/// came with the scripts, so this class fills the gap with System.Text.Json doing the parsing.
/// Every node is a JSON; a key or index that is not there gives a node of Type NULL rather than
/// null, and such a node compares equal to null, so `json["response"] != null` is false when the
/// reply has no "response". Text that is not JSON gives a NULL root.
/// Conversions are strict: only a STRING node turns into a string (a number or a missing field
/// throws, as CNetworkCallGetLeaderBoardDaily and CNetworkCallUnLinkFacebookAccount expect) and
/// only an INTEGER node turns into an int (a numeric string throws, as CNetworkCallGetDailyBonus
/// expects).
/// </summary>
public class JSON
{
	/// <summary>
	/// The value this node stands for; unused when m_bExists is false.
	/// </summary>
	private JsonElement m_element;

	/// <summary>
	/// False for a node made for a missing key or index, or for text that did not parse.
	/// </summary>
	private bool m_bExists;

	/// <summary>
	/// Parses a_text. Text that is not valid JSON gives a root of Type NULL.
	/// </summary>
	public JSON(string a_text)
	{
		try
		{
			using (JsonDocument l_document = JsonDocument.Parse(a_text))
			{
				// Clone keeps the tree alive after the document gives its buffers back.
				m_element = l_document.RootElement.Clone();
				m_bExists = true;
			}
		}
		catch (JsonException)
		{
			m_bExists = false;
		}
	}

	private JSON(JsonElement a_element, bool a_bExists)
	{
		m_element = a_element;
		m_bExists = a_bExists;
	}

	/// <summary>
	/// A node for a key or index that is not there.
	/// </summary>
	private static JSON Missing()
	{
		return new JSON(default(JsonElement), false);
	}

	/// <summary>
	/// The kind of value. A number without fraction or exponent that fits a long is INTEGER,
	/// any other number FLOAT; a JSON null and a missing node are both NULL.
	/// </summary>
	public JSONType Type
	{
		get
		{
			if (!m_bExists)
				return JSONType.NULL;

			switch (m_element.ValueKind)
			{
				case JsonValueKind.Object:
					return JSONType.OBJECT;
				case JsonValueKind.Array:
					return JSONType.ARRAY;
				case JsonValueKind.String:
					return JSONType.STRING;
				case JsonValueKind.Number:
					long l_value;
					return m_element.TryGetInt64(out l_value) ? JSONType.INTEGER : JSONType.FLOAT;
				case JsonValueKind.True:
				case JsonValueKind.False:
					return JSONType.BOOLEAN;
				default:
					return JSONType.NULL;
			}
		}
	}

	/// <summary>
	/// The member a_key of an object (the last one when the key repeats); a NULL node when this
	/// is not an object or has no such key.
	/// </summary>
	public JSON this[string a_key]
	{
		get
		{
			if (Type != JSONType.OBJECT)
				return Missing();

			JSON l_found = null;
			foreach (JsonProperty l_property in m_element.EnumerateObject())
			{
				if (l_property.Name == a_key)
					l_found = new JSON(l_property.Value, true);
			}
			return (object)l_found != null ? l_found : Missing();
		}
	}

	/// <summary>
	/// The element a_index of an array; a NULL node when this is not an array or the index is
	/// out of range.
	/// </summary>
	public JSON this[int a_index]
	{
		get
		{
			if (Type != JSONType.ARRAY || a_index < 0 || a_index >= m_element.GetArrayLength())
				return Missing();

			return new JSON(m_element[a_index], true);
		}
	}

	/// <summary>
	/// The length of an array; 0 for anything else, so a loop over a missing array runs no times.
	/// </summary>
	public int Count
	{
		get { return Type == JSONType.ARRAY ? m_element.GetArrayLength() : 0; }
	}

	/// <summary>
	/// The text of a string node (so `.ToString().Contains("success")` sees the message), "null"
	/// for a NULL node (never null, as CNetworkCallGetWorldBulk expects) and the JSON text of
	/// anything else.
	/// </summary>
	public override string ToString()
	{
		switch (Type)
		{
			case JSONType.NULL:
				return "null";
			case JSONType.STRING:
				return m_element.GetString();
			default:
				return m_element.GetRawText();
		}
	}

	/// <summary>
	/// The value of a string node. Any other node, a missing one included, throws
	/// InvalidCastException; a null reference gives null.
	/// </summary>
	public static implicit operator string(JSON a_node)
	{
		if ((object)a_node == null)
			return null;

		if (a_node.Type != JSONType.STRING)
			throw new InvalidCastException("JSON node of type " + a_node.Type + " is not a string");

		return a_node.m_element.GetString();
	}

	/// <summary>
	/// The value of an integer node. Any other node, a numeric string included, throws
	/// InvalidCastException; a value outside the int range throws OverflowException.
	/// </summary>
	public static explicit operator int(JSON a_node)
	{
		if ((object)a_node == null || a_node.Type != JSONType.INTEGER)
			throw new InvalidCastException("JSON node of type " + ((object)a_node == null ? "null" : a_node.Type.ToString()) + " is not an integer");

		return checked((int)a_node.m_element.GetInt64());
	}

	/// <summary>
	/// A NULL node equals null and every other NULL node; other nodes are equal only to
	/// themselves.
	/// </summary>
	public static bool operator ==(JSON a_left, JSON a_right)
	{
		bool l_bLeftNull = (object)a_left == null || a_left.Type == JSONType.NULL;
		bool l_bRightNull = (object)a_right == null || a_right.Type == JSONType.NULL;

		if (l_bLeftNull || l_bRightNull)
			return l_bLeftNull && l_bRightNull;

		return ReferenceEquals(a_left, a_right);
	}

	/// <summary>
	/// The opposite of ==.
	/// </summary>
	public static bool operator !=(JSON a_left, JSON a_right)
	{
		return !(a_left == a_right);
	}
}
