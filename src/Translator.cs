using UnityEngine;
using System.Collections.Generic;

public static class Translator 
{
	public enum Territory
	{
		UsLatinAmerican = 0,
		UkCastillian = 1
	}

	public static Territory currentTerritory = Territory.UsLatinAmerican;
	/// <summary>
	/// Keys are lowercase English words, and values hold both Spanish forms with no spaces or
	/// accents.
	/// </summary>
	public readonly static Dictionary<string, Language> languageDictionary;
	
	static Translator()
    {
        Dictionary<string, Language> amounts = new Dictionary<string, Language>();

		// Add throws on a duplicate key, so each English word may appear only once.
		amounts.Add("apple", new Language("manzana", "manzana"));
		amounts.Add("avocado", new Language("aguacate", "aguacate"));
		amounts.Add("baguette", new Language("baguette", "barradepan"));
		amounts.Add("banana", new Language("labanana", "platano"));
		amounts.Add("broccoli", new Language("brocoli", "brocoli"));
		amounts.Add("carrot", new Language("zanahoria", "zanahoria"));
		amounts.Add("cheddar", new Language("cheddar", "cheddar"));
		amounts.Add("chicken", new Language("pollo", "pollo"));
		amounts.Add("coconut", new Language("coco", "elcoco"));
		amounts.Add("corn", new Language("maiz", "maiz"));
		amounts.Add("cucumber", new Language("pepino", "pepino"));
		amounts.Add("eggplant", new Language("berenjena", "berenjena"));
		amounts.Add("ham", new Language("jamon", "jamon"));
		amounts.Add("jam", new Language("mermelada", "mermelada"));
		amounts.Add("lemon", new Language("limon", "limon"));
		amounts.Add("lettuce", new Language("lechuga", "lechuga"));
		amounts.Add("manchego", new Language("manchego", "manchego"));
		amounts.Add("mango", new Language("elmango", "elmango"));
		amounts.Add("mayo", new Language("mayonesa", "mayonesa"));
		amounts.Add("mustard", new Language("mostaza", "mostaza"));
		amounts.Add("oil", new Language("aceite", "aceite"));
		amounts.Add("onion", new Language("cebolla", "cebolla"));
		amounts.Add("orange", new Language("naranja", "naranja"));
		amounts.Add("panini", new Language("panini", "panini"));
		amounts.Add("peach", new Language("durazno", "melocoton"));
		amounts.Add("peanutbutter", new Language("mantecadecacahuete", "matequilladecacahuete"));
		amounts.Add("pickle", new Language("pepinillo", "pepinillo"));
		amounts.Add("pineapple", new Language("pina", "pina"));
		amounts.Add("plum", new Language("ciruela", "ciruela"));
		amounts.Add("potato", new Language("papa", "patata"));
		amounts.Add("provolone", new Language("provolone", "provolone"));
		amounts.Add("pumpkin", new Language("calabaza", "calabaza"));
		amounts.Add("radish", new Language("rabano", "rabano"));
		amounts.Add("roastbeef", new Language("carneasada", "carneasada"));
		amounts.Add("roll", new Language("panecillo", "panecillo"));
		amounts.Add("salad", new Language("ensalada", "ensalada"));
		amounts.Add("sandwich", new Language("emparedado", "bocadillo"));
		amounts.Add("sausage", new Language("salchicha", "salchicha"));
		amounts.Add("swiss", new Language("suizo", "suizo"));
		amounts.Add("tomato", new Language("tomate", "tomate"));
		// Shares its values with "panini", so a reverse lookup of "panini" matches two keys.
		amounts.Add("torta", new Language("panini", "panini"));
		amounts.Add("wheat", new Language("pandesandwich", "pandesandwich"));

		languageDictionary = amounts;
    }

	/// <summary>
	/// The argument is an English key. Returns an empty string only for a territory value outside
	/// the enum.
	/// </summary>
	public static string GetSpanishFromEnglish(string _spanish)
	{
		if(currentTerritory == Territory.UsLatinAmerican)
		{
			return GetLatinAmericanFromEnglish(_spanish);
		}
		else if(currentTerritory == Territory.UkCastillian)
		{
			return GetCastillianFromEnglish(_spanish);
		}

		return string.Empty;
	}

	public static string GetCastillianFromEnglish(string _english)
	{
		// The indexer is case-sensitive and throws KeyNotFoundException for an unknown word.
		string value = languageDictionary[_english].castillian;

		return value;
	}

	public static string GetLatinAmericanFromEnglish(string _english)
	{
		string value = languageDictionary[_english].latinamerican;

		return value;
	}

	public static string GetEnglishFromCastillian(string _castillian)
	{

		// Linear scan that returns the first match, or null if there is none. For values shared by
		// several keys, the key returned depends on dictionary enumeration order.
		foreach(KeyValuePair<string, Language> key in languageDictionary)
		{
			if(key.Value.castillian.Equals(_castillian))
			{
				return key.Key;
			}
		}
		
		return null;
	}

	public static string GetEnglishFromLatinAmerican(string _latinamerican)
	{

		foreach(KeyValuePair<string, Language> key in languageDictionary)
		{
			if(key.Value.latinamerican.Equals(_latinamerican))
			{
				return key.Key;
			}
		}
		
		return null;

	}

	public static string TrimSpanishText(string _text)
	{
		// Removes every "_spanish" occurrence, so "apple_spanish" becomes "apple". Null input
		// throws.
		string _trimmed = _text.Replace("_spanish", string.Empty);
		return _trimmed;
	}

}

public class Language
{
	public string latinamerican;
	public string castillian;
	
	public Language(string _latinamerican, string _castillian)
	{
		latinamerican = _latinamerican;
		castillian = _castillian;
	}
}
