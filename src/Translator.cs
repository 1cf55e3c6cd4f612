/*
 * Maps English keys to Latin American and Castilian Spanish words through one static table built
 * in the static constructor. currentTerritory picks which column GetSpanishFromEnglish returns.
 * Forward lookups index the dictionary directly, so an unknown English key throws
 * KeyNotFoundException. Reverse lookups scan the whole table and return null when no word matches.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Translator 
{
	/// <summary>
	/// GetSpanishFromEnglish handles only these two values.
	/// </summary>
	public enum Territory
	{
		UsLatinAmerican = 0,
		UkCastillian = 1
	}

	/// <summary>
	/// Shared static state: changing it affects every later GetSpanishFromEnglish call.
	/// </summary>
	public static Territory currentTerritory = Territory.UsLatinAmerican;
	public readonly static Dictionary<string, Language> languageDictionary;
	
	static Translator()
    {
        // Keys are lowercase with no spaces. Add throws on a duplicate key, which would make the
        // static constructor fail and leave the type unusable.
        Dictionary<string, Language> words = new Dictionary<string, Language>();

		words.Add("apple", new Language("manzana", "manzana"));
		words.Add("avocado", new Language("aguacate", "aguacate"));
		words.Add("baguette", new Language("baguette", "barradepan"));
		words.Add("banana", new Language("labanana", "platano"));
		words.Add("broccoli", new Language("brocoli", "brocoli"));
		words.Add("carrot", new Language("zanahoria", "zanahoria"));
		words.Add("cheddar", new Language("cheddar", "cheddar"));
		words.Add("chicken", new Language("pollo", "pollo"));
		words.Add("coconut", new Language("coco", "elcoco"));
		words.Add("corn", new Language("maiz", "maiz"));
		words.Add("cucumber", new Language("pepino", "pepino"));
		words.Add("eggplant", new Language("berenjena", "berenjena"));
		words.Add("ham", new Language("jamon", "jamon"));
		words.Add("jam", new Language("mermelada", "mermelada"));
		words.Add("lemon", new Language("limon", "limon"));
		words.Add("lettuce", new Language("lechuga", "lechuga"));
		words.Add("manchego", new Language("manchego", "manchego"));
		words.Add("mango", new Language("elmango", "elmango"));
		words.Add("mayo", new Language("mayonesa", "mayonesa"));
		words.Add("mustard", new Language("mostaza", "mostaza"));
		words.Add("oil", new Language("aceite", "aceite"));
		words.Add("onion", new Language("cebolla", "cebolla"));
		words.Add("orange", new Language("naranja", "naranja"));
		words.Add("panini", new Language("panini", "panini"));
		words.Add("peach", new Language("durazno", "melocoton"));
		words.Add("peanutbutter", new Language("mantecadecacahuete", "matequilladecacahuete"));
		words.Add("pickle", new Language("pepinillo", "pepinillo"));
		words.Add("pineapple", new Language("pina", "pina"));
		words.Add("plum", new Language("ciruela", "ciruela"));
		words.Add("potato", new Language("papa", "patata"));
		words.Add("provolone", new Language("provolone", "provolone"));
		words.Add("pumpkin", new Language("calabaza", "calabaza"));
		words.Add("radish", new Language("rabano", "rabano"));
		words.Add("roastbeef", new Language("carneasada", "carneasada"));
		words.Add("roll", new Language("panecillo", "panecillo"));
		words.Add("salad", new Language("ensalada", "ensalada"));
		words.Add("sandwich", new Language("emparedado", "bocadillo"));
		words.Add("sausage", new Language("salchicha", "salchicha"));
		words.Add("swiss", new Language("suizo", "suizo"));
		words.Add("tomato", new Language("tomate", "tomate"));
		// Both torta and panini map to panini, so a reverse lookup of panini returns whichever of
		// the two the enumeration reaches first.
		words.Add("torta", new Language("panini", "panini"));
		words.Add("wheat", new Language("pandesandwich", "pandesandwich"));

		languageDictionary = words;
    }

	public static string GetSpanishFromEnglish(string _english)
	{
		if(currentTerritory == Territory.UsLatinAmerican)
		{
			return GetLatinAmericanFromEnglish(_english);
		}
		else if(currentTerritory == Territory.UkCastillian)
		{
			return GetCastillianFromEnglish(_english);
		}

		// Reached only if currentTerritory holds a value outside the two named members, for
		// example one cast from an integer.
		return string.Empty;
	}

	public static string GetCastillianFromEnglish(string _english)
	{
		return languageDictionary[_english].castillian;
	}

	public static string GetLatinAmericanFromEnglish(string _english)
	{
		return languageDictionary[_english].latinamerican;
	}

	public static string GetEnglishFromCastillian(string _castillian)
	{

		// Checks every entry using an exact, case-sensitive ordinal match; the first match wins.
		foreach(KeyValuePair<string, Language> entry in languageDictionary)
		{
			if(entry.Value.castillian.Equals(_castillian))
			{
				return entry.Key;
			}
		}
		
		return null;
	}

	public static string GetEnglishFromLatinAmerican(string _latinamerican)
	{

		foreach(KeyValuePair<string, Language> entry in languageDictionary)
		{
			if(entry.Value.latinamerican.Equals(_latinamerican))
			{
				return entry.Key;
			}
		}
		
		return null;

	}

	/// <summary>
	/// Removes every occurrence of the suffix _spanish, so apple_spanish becomes apple. A null
	/// argument throws.
	/// </summary>
	public static string TrimSpanishText(string _text)
	{
		return _text.Replace("_spanish", string.Empty);
	}

}

/// <summary>
/// Holds the two translations for one English key. The constructor takes the Latin American word
/// first and the Castilian word second, matching the column order in the table.
/// </summary>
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
