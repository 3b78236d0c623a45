// Part of the engine stand-in: a plain replacement for the third-party JSON class, not its code.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// One parsed JSON value. An array or object keeps its children in list (an object also their
/// keys), a number its value in n, a string its value in str.
/// </summary>
public class JSONObject
{
    public List<JSONObject> list = new List<JSONObject>();
    public float n;
    public string str;
    List<string> keys = new List<string>();

    public float f { get { return n; } }

    public int Count { get { return list.Count; } }

    /// <summary>
    /// The child of an object under that key; null where there is none.
    /// </summary>
    public JSONObject this[string key]
    {
        get
        {
            int index = keys.IndexOf(key);
            return index < 0 ? null : list[index];
        }
    }

    public JSONObject(string text)
    {
        int pos = 0;
        Parse(text, ref pos);
    }

    JSONObject(string text, ref int pos)
    {
        Parse(text, ref pos);
    }

    /// <summary>
    /// Reads the value that starts at pos and leaves pos just after it. true, false and null read
    /// as the number 0.
    /// </summary>
    void Parse(string s, ref int pos)
    {
        SkipSpace(s, ref pos);
        char c = s[pos];
        if (c == '{' || c == '[')
        {
            char end = c == '{' ? '}' : ']';
            pos++;
            SkipSpace(s, ref pos);
            while (s[pos] != end)
            {
                if (c == '{')
                {
                    keys.Add(ReadString(s, ref pos));
                    SkipSpace(s, ref pos);
                    pos++; // ':'
                }
                list.Add(new JSONObject(s, ref pos));
                SkipSpace(s, ref pos);
                if (s[pos] == ',')
                {
                    pos++;
                    SkipSpace(s, ref pos);
                }
            }
            pos++;
        }
        else if (c == '"')
        {
            str = ReadString(s, ref pos);
        }
        else
        {
            int start = pos;
            while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || "+-.".IndexOf(s[pos]) >= 0))
            {
                pos++;
            }
            float.TryParse(s.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out n);
        }
    }

    static string ReadString(string s, ref int pos)
    {
        StringBuilder sb = new StringBuilder();
        pos++; // opening quote
        while (s[pos] != '"')
        {
            char c = s[pos++];
            if (c == '\\')
            {
                c = s[pos++];
                switch (c)
                {
                    case 'b': c = '\b'; break;
                    case 'f': c = '\f'; break;
                    case 'n': c = '\n'; break;
                    case 'r': c = '\r'; break;
                    case 't': c = '\t'; break;
                    case 'u':
                        c = (char)int.Parse(s.Substring(pos, 4), NumberStyles.HexNumber);
                        pos += 4;
                        break;
                }
            }
            sb.Append(c);
        }
        pos++; // closing quote
        return sb.ToString();
    }

    static void SkipSpace(string s, ref int pos)
    {
        while (pos < s.Length && char.IsWhiteSpace(s[pos]))
        {
            pos++;
        }
    }
}
