/*
 * Holds the current language and its label table. Labels load lazily the first time GetLabel runs
 * or when the language changes. GetLabel finds text by reading a field named "lb_" plus the id
 * from the config object through reflection. The overloads format a label with either other labels
 * or raw strings. Any formatting failure becomes an error string instead of an exception.
 */
using System;
using System.Reflection;

/// <summary>
/// 语言模型
/// </summary>

public partial class LanguageModel
{
    public static LanguageType languageType 
    {
        get 
        {
            return m_nowType;
        }
        set 
        {
            // Setting the property loads the new table. The getter then reflects the new type,
            // because LoadLanguage updates m_nowType.
            LoadLanguage(value);
        }
    } 

    static LanguageType m_nowType = LanguageType.FTZW;
    static cfg_LanguageLabel m_labels = null;

    public static void Refresh()
    {
        LoadLanguage(m_nowType);        
    }

    public static void LoadLanguage(LanguageType type)
    {
        // A loaded table for the same language is reused. A null table is fetched again on each
        // call.
        if (m_labels != null && m_nowType == type)
        {
            return;
        }

        m_nowType = type;
        m_labels = GameConfig.LanguageLabel(1, (int)m_nowType);        
    }

    public static string GetLabel(int id)
    {
		// Refresh makes sure a table is loaded before the first lookup.
		Refresh ();
        if (m_labels == null)
        {
            return "err id:"+id + " not found!";
        }

        // Example: id 108 reads the public field lb_108.
        string memberName = "lb_" + id;
        Type t = m_labels.GetType();
        FieldInfo field = t.GetField(memberName);
        if (field != null)
        {
            string ret = field.GetValue(m_labels) as string;
            if (!string.IsNullOrEmpty(ret))
            {
                // Replaces the literal four-character text \r\n stored in config with a real
                // newline.
                return ret.Replace("\\r\\n", "\n");
            }
        }

        // A missing field, or a null or empty value, gives the same error text as a missing table.
        return "err id:" + id + " not found!";
    }

    public static string GetLabel(int id, int param1)
    {
        // Both the template and the argument are looked up as labels. A template whose
        // placeholders need more arguments makes string.Format throw, which lands in the fallback
        // below.
        try
        {
            string lb = GetLabel(id);
            string p1 = GetLabel(param1);
            return string.Format(lb, p1);
        }
        catch (Exception)
        {
        }
		return "err id:"+id + " not found! p1:" + param1;
    }

    public static string GetLabel(int id, int param1, int param2)
    {
        try
        {
            string lb = GetLabel(id);
            string p1 = GetLabel(param1);
            string p2 = GetLabel(param2);
            return string.Format(lb, p1, p2);
        }
        catch (Exception)
        {            
        }
		return "err id:"+id + " not found! p1:"+param1+" p2:"+param2;
    }

    /// <summary>
    /// Here the arguments are raw strings inserted as given, not label ids.
    /// </summary>
    public static string GetLabel(int id, string param1)
    {
        try
        {
            string lb = GetLabel(id);
            return string.Format(lb, param1);
        }
        catch (Exception)
        {
        }   
		return "err id:"+id + " not found! p1:" + param1;
    }

    public static string GetLabel(int id, string param1, string param2)
    {
        try
        {
            string lb = GetLabel(id);
            return string.Format(lb, param1, param2);
        }
        catch (Exception)
        {
        }
		return "err id:"+id + " not found! p1:"+param1 + " p2:"+param2;
    }
}
