/*
 * Supplies the names and Java source text of two helper classes that converted code can call in
 * place of C string functions and C random-number functions. Each helper has three properties: a
 * bare class name, a package-qualified name, and the full class text. The qualified name and the
 * text both read JavaTargetHelperClasses.HelperClassPackageName, so references and the package
 * statement agree. Every property builds its string anew on each read and stores nothing.
 */
#region Using Directives

using System;

#endregion

// This file contains classes that are templates of the porting help classes.  The converter uses 
// these templates if any helper methods included are used in a conversion.


internal static class HelperClasses
{
	internal static string StringFunctionsClassName
	{
		get {
			// This name is used both in the qualified name and in the class declaration inside the
			// template, so changing it here keeps references and declaration matched.
			return "StringFunctions";
		}
	}
	internal static string StringFunctionsClassNamePackageQualified
	{
		get {
			// The package prefix is added only when the package name is non-empty. For example,
			// package "com.app" yields "com.app.StringFunctions", and an empty package yields just
			// "StringFunctions".
			return JavaTargetHelperClasses.HelperClassPackageName.Length > 0 ? JavaTargetHelperClasses.HelperClassPackageName + @"." + StringFunctionsClassName : StringFunctionsClassName;
		}
	}
	internal static string StringFunctionsClassText {
		// In the template, strChr, strRChr and strStr return the remainder of the string starting
		// at the first or last match, or null when nothing matches. For example, strChr("a.b.c",
		// '.') gives ".b.c" and strRChr gives ".c".
		get {
			// In the template, strTok keeps its string and position in static fields. A non-null
			// string restarts tokenizing, and a null string continues from the last position.
			// Tracing "a,,b" with ",": the first call starts at 0 and reads to the comma at 1,
			// returning "a". The next call skips the commas at 1 and 2, starts at 3 and returns
			// "b". A third call finds the position equal to the length and returns null.
			return @"package " + JavaTargetHelperClasses.HelperClassPackageName + @";

//----------------------------------------------------------------------------------------
//	Copyright © " + TorbeLio.CopyrightYearRange + @" Example Code Labs
//	This class can be used by anyone provided that the copyright notice remains intact.
//
//	This class provides the ability to simulate various classic C string functions
//	which don't have exact equivalents in the Java framework.
//----------------------------------------------------------------------------------------
public final class " + StringFunctionsClassName + @"
{
	//------------------------------------------------------------------------------------
	//	This method allows replacing a single character in a string, to help convert
	//	C++ code where a single character in a character array is replaced.
	//------------------------------------------------------------------------------------
	public static String changeCharacter(String sourcestring, int charindex, char changechar)
	{
		return (charindex > 0 ? sourcestring.substring(0, charindex) : """")
			+ Character.toString(changechar) + (charindex < sourcestring.length() - 1 ? sourcestring.substring(charindex + 1) : """");
	}

	//------------------------------------------------------------------------------------
	//	This method simulates the classic C string function 'isxdigit' (and 'iswxdigit').
	//------------------------------------------------------------------------------------
	public static boolean isXDigit(char character)
	{
		if (Character.isDigit(character))
			return true;
		else if (""ABCDEFabcdef"".indexOf(character) > -1)
			return true;
		else
			return false;
	}

	//------------------------------------------------------------------------------------
	//	This method simulates the classic C string function 'strchr' (and 'wcschr').
	//------------------------------------------------------------------------------------
	public static String strChr(String stringtosearch, char chartofind)
	{
		int index = stringtosearch.indexOf(chartofind);
		if (index > -1)
			return stringtosearch.substring(index);
		else
			return null;
	}

	//------------------------------------------------------------------------------------
	//	This method simulates the classic C string function 'strrchr' (and 'wcsrchr').
	//------------------------------------------------------------------------------------
	public static String strRChr(String stringtosearch, char chartofind)
	{
		int index = stringtosearch.lastIndexOf(chartofind);
		if (index > -1)
			return stringtosearch.substring(index);
		else
			return null;
	}

	//------------------------------------------------------------------------------------
	//	This method simulates the classic C string function 'strstr' (and 'wcsstr').
	//------------------------------------------------------------------------------------
	public static String strStr(String stringtosearch, String stringtofind)
	{
		int index = stringtosearch.indexOf(stringtofind);
		if (index > -1)
			return stringtosearch.substring(index);
		else
			return null;
	}

	//------------------------------------------------------------------------------------
	//	This method simulates the classic C string function 'strtok' (and 'wcstok').
	//------------------------------------------------------------------------------------
	private static String activestring;
	private static int activeposition;
	public static String strTok(String stringtotokenize, String delimiters)
	{
		if (stringtotokenize != null)
		{
			activestring = stringtotokenize;
			activeposition = -1;
		}

		//the stringtotokenize was never set:
		if (activestring == null)
			return null;

		//all tokens have already been extracted:
		if (activeposition == activestring.length())
			return null;

		//bypass delimiters:
		activeposition++;
		while (activeposition < activestring.length() && delimiters.indexOf(activestring.charAt(activeposition)) > -1)
		{
			activeposition++;
		}

		//only delimiters were left, so return null:
		if (activeposition == activestring.length())
			return null;

		//get starting position of string to return:
		int startingposition = activeposition;

		//read until next delimiter:
		do
		{
			activeposition++;
		} while (activeposition < activestring.length() && delimiters.indexOf(activestring.charAt(activeposition)) == -1);

		return activestring.substring(startingposition, activeposition);
	}
}";
		}
	}
	internal static string RandomNumberClassName
	{
		get {
			// Like the string helper's name, this value appears both in references and in the
			// class declaration of the template.
			return "RandomNumbers";
		}
	}
	internal static string RandomNumberClassNamePackageQualified
	{
		get {
			// This uses the same rule as the string helper: a non-empty package gives
			// "package.RandomNumbers", and an empty one gives the bare name.
			return JavaTargetHelperClasses.HelperClassPackageName.Length > 0 ? JavaTargetHelperClasses.HelperClassPackageName + @"." + RandomNumberClassName : RandomNumberClassName;
		}
	}
	internal static string RandomNumberClassText {
		get {
			// In the template, both nextNumber overloads create an unseeded Random on first use
			// when neither seed overload has run. Calling seed(n) first therefore gives a
			// repeatable sequence. nextNumber() returns 0 through Integer.MAX_VALUE - 1, and
			// nextNumber(ceiling) returns 0 through ceiling - 1. Java's Random.nextInt throws for
			// a ceiling of zero or less.
			return @"package " + JavaTargetHelperClasses.HelperClassPackageName + @";

import java.util.Random;

//----------------------------------------------------------------------------------------
//	Copyright © " + TorbeLio.CopyrightYearRange + @" Example Code Labs
//	This class can be used by anyone provided that the copyright notice remains intact.
//
//	This class provides the ability to simulate the behavior of the C/C++ functions for 
//	generating random numbers.
//	'rand' converts to the parameterless overload of NextNumber
//	'random' converts to the single-parameter overload of NextNumber
//	'randomize' converts to the parameterless overload of Seed
//	'srand' converts to the single-parameter overload of Seed
//----------------------------------------------------------------------------------------
public final class " + RandomNumberClassName + @"
{
	private static Random r;

	public static int nextNumber()
	{
		if (r == null)
			seed();

		return r.nextInt(Integer.MAX_VALUE);
	}

	public static int nextNumber(int ceiling)
	{
		if (r == null)
			seed();

		return r.nextInt(ceiling);
	}

	public static void seed()
	{
		r = new Random();
	}

	public static void seed(int seed)
	{
		r = new Random(seed);
	}
}";
		}
	}
}
