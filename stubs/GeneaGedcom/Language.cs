// Stand-in for the outside GEDCOM library "GeneaGedcom" (see Model.cs). This file: the HEAD LANG values.
using System;
using System.ComponentModel;

namespace GeneaGedcom
{
	/// <summary>Languages of GEDCOM 5.5 (HEAD LANG); the Description is the GEDCOM word where it differs from the name.</summary>
	public enum Language
	{
		Undefined,
		Afrikaans,
		Albanian,
		[Description("Anglo-Saxon")] AnglicSaxonTheodiscaOldEnglish,
		Catalan,
		[Description("Czech")] CzechSlovak,
		Danish,
		[Description("Dutch")] DutchFlemish,
		English,
		Esperanto,
		Estonian,
		Faroese,
		Finnish,
		German,
		Hawaiian,
		Hungarian,
		[Description("Icelandic")] IcelandicFaroese,
		Indonesian,
		Italian,
		Latvian,
		Lithuanian,
		[Description("Navaho")] Navajo,
		Norwegian,
		Polish,
		Portuguese,
		Romanian,
		[Description("Serbo_Croa")] SerboCroatian,
		[Description("Slovak")] SlovakCzech,
		Slovene,
		Spanish,
		Swedish,
		Turkish,
		[Description("Wendic")] SorbianLusatianWend,
		Amharic,
		Arabic,
		Armenian,
		Assamese,
		Belorusian,
		Bengali,
		[Description("Braj")] BrahuiBalochiSouthernBalochiMakraniBalochi,
		Bulgarian,
		Burmese,
		Cantonese,
		[Description("Church-Slavic")] ChurchSlavonic,
		[Description("Dogri")] DogriDongra,
		Georgian,
		Greek,
		Gujarati,
		Hebrew,
		Hindi,
		Japanese,
		Kannada,
		Khmer,
		[Description("Konkani")] KonkaniGoanese,
		Korean,
		[Description("Lahnda")] LahndaPunjabiWesternPunjabi,
		Lao,
		Macedonian,
		Maithili,
		Malayalam,
		[Description("Mandrin")] Mandar,
		[Description("Manipuri")] MeeteiManipuri,
		Marathi,
		[Description("Mewari")] MarwariMarvari,
		Nepali,
		Oriya,
		Pali,
		Panjabi,
		[Description("Persian")] PersianFarsi,
		[Description("Prakrit")] PrakritBagheli,
		[Description("Pusto")] Pashto,
		Rajasthani,
		Russian,
		Sanskrit,
		[Description("Serb")] SerbianCyrillic,
		[Description("Tagalog")] ManilaTagalog,
		Tamil,
		Telugu,
		Thai,
		Tibetan,
		Ukrainian,
		Urdu,
		Vietnamese,
		Yiddish
	}

	internal static class LanguageWords
	{
		public static string ToWord(Language Language)
		{
			var attributes = (DescriptionAttribute[])typeof(Language).GetField(Language.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
			return attributes.Length > 0 ? attributes[0].Description : Language.ToString();
		}

		public static Language FromWord(string Word)
		{
			foreach (Language language in Enum.GetValues(typeof(Language)))
			{
				if (language != Language.Undefined && string.Equals(ToWord(language), Word, StringComparison.OrdinalIgnoreCase))
					return language;
			}
			return Language.Undefined;
		}
	}
}
