/*
 * Rewrites function calls in source text according to a table of replacement rules. The rules live
 * in TorbeLio.FunctionReplacementsList as key/value string pairs, each value packing its fields
 * with '@' between them. The static constructor parses these once into CFunctionReplacement
 * objects, and Replace writes an edited list back in the same encoding, whose layout depends on
 * whether the language setting is Java. Convert_Function_Replacements then finds each rule's name
 * followed by '(' and, when the argument count matches, moves the call onto one of its arguments
 * or onto a class name.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One rule: a call to FunctionName with exactly ParamCount arguments is renamed to Name and
/// prefixed either by one argument (IsObject) or by NewClassName. IsStatic true keeps the
/// parentheses, and false strips them.
/// </summary>
class CFunctionReplacement
{
    public string FunctionName;
    public int ParamCount;
    public bool IsObject;
    public bool IsStatic;
    public string Name;
    public string NewClassName;
    /// <summary>
    /// 1-based position of the argument that becomes the receiver when IsObject is set.
    /// </summary>
    public int OldClassParNum;

    public CFunctionReplacement(string FunctionName, int ParamCount, bool IsObject, bool IsStatic, string Name, string NewClassName, int OldClassParNum)
    {
        this.FunctionName = FunctionName;
        this.ParamCount = ParamCount;
        this.IsObject = IsObject;
        this.IsStatic = IsStatic;
        this.Name = Name;
        this.NewClassName = NewClassName;
        this.OldClassParNum = OldClassParNum;
    }
    /// <summary>
    /// Every field is a string, int or bool, so the copy can be edited without affecting the source
    /// object.
    /// </summary>
    public CFunctionReplacement GetCopy
    {
        get
        {
            return new CFunctionReplacement(FunctionName, ParamCount, IsObject, IsStatic, Name, NewClassName, OldClassParNum);
        }
    }
}

static class Function_Replacements
{
    /// <summary>
    /// Stands in for '@' inside Name and NewClassName in stored values, because '@' is the field
    /// separator.
    /// </summary>
    const string Ampersand_Placeholder = "DorbevoTempAmpersand";

    private static List<CFunctionReplacement> FunctionReplacementsList = new List<CFunctionReplacement>();
    /// <summary>
    /// Set once when the class is first used; later changes to the language setting are not seen by
    /// parsing or encoding.
    /// </summary>
    private static bool IsJava;
    static Function_Replacements()
    {
        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
        {
            IsJava = true;
        }
        else
        {
            IsJava = false;
        }

        Set_Function_Replacements();
    }

    //Copies settings from dictionary to the list of objects.
    public static void Set_Function_Replacements()
    {
        // Clearing first makes a second call reload the list instead of appending duplicates.
        FunctionReplacementsList.Clear();
        string[] args;
        foreach (KeyValuePair<string, string> kv in TorbeLio.FunctionReplacementsList)
        {
            string Name = kv.Key;
            // Example: the Java value "2@true@push@Stack@1" splits into 5 fields, giving
            // ParamCount 2, IsObject true, Name push, NewClassName Stack and OldClassParNum 1.
            // Non-numeric counts or non-boolean flags make Convert throw FormatException.
            args = kv.Value.Split('@');
            
            if (IsJava)
            {
                // Java rules always get IsStatic true, and a 6-field Java value has its third
                // field ignored.
                if (args.Length == 5)
                    Add(new CFunctionReplacement(Name, Convert.ToInt32(args[0]), Convert.ToBoolean(args[1]), true, Fix_Ampersands(args[2]), Fix_Ampersands(args[3]), Convert.ToInt32(args[4])));
                else if (args.Length == 6)
                    Add(new CFunctionReplacement(Name, Convert.ToInt32(args[0]), Convert.ToBoolean(args[1]), true, Fix_Ampersands(args[3]), Fix_Ampersands(args[4]), Convert.ToInt32(args[5])));
            }
            else
            {
                // Outside Java only the 6-field layout is accepted, and values with any other
                // field count are skipped without notice.
                if(args.Length == 6)
                    Add(new CFunctionReplacement(Name, Convert.ToInt32(args[0]), Convert.ToBoolean(args[1]), Convert.ToBoolean(args[2]), Fix_Ampersands(args[3]), Fix_Ampersands(args[4]), Convert.ToInt32(args[5])));
            }
        }
    }

    //Restores "@" characters from the "DorbevoTempAmpersand" placeholder used to avoid string split errors.
    private static string Fix_Ampersands(string text)
    {
        return text.Replace(Ampersand_Placeholder, "@");
    }

    //Adds a replacement object to the internal list.
    public static void Add(CFunctionReplacement Replacement)
    {
        FunctionReplacementsList.Add(Replacement);
    }

    //Returns a copy of the function replacements list.
    public static List<CFunctionReplacement> GetList
    {
        get
        {
            // Callers edit these copies freely, and nothing changes internally until the list is
            // passed to Replace.
            List<CFunctionReplacement> replacements = new List<CFunctionReplacement>();
            foreach (CFunctionReplacement replacement in FunctionReplacementsList)
            {
                replacements.Add(replacement.GetCopy);
            }
            return replacements;
        }
    }

    //Determines if an item already exists in the function replacements table.
    public static bool Exists(string FunctionName, int ParamCount)
    {
        foreach (CFunctionReplacement replacement in FunctionReplacementsList)
        {
            // A rule is keyed by name plus argument count, so one name can have several rules with
            // different counts.
            if (replacement.FunctionName == FunctionName && replacement.ParamCount == ParamCount)
                return true;
        }
        return false;
    }

    //Replaces a list of CFunctionReplacement objects to the internal list.
    public static void Replace(List<CFunctionReplacement> newList)
    {
        // The given list becomes the live list by reference, and the stored pairs are then rebuilt
        // from it.
        FunctionReplacementsList = newList;

        //Replace the dictionary too.
        TorbeLio.FunctionReplacementsList.Clear();

        string kv_value;
        foreach (CFunctionReplacement replacement in FunctionReplacementsList)
        {
            //Java entries don't store the bool which determines if they are static.
            if (IsJava)
            {
                // Because IsStatic is left out here, it comes back as true when
                // Set_Function_Replacements reloads these values. Lower-case "true"/"false" is
                // accepted by Convert.ToBoolean on reload.
                kv_value = replacement.ParamCount + "@" +
                    replacement.IsObject.ToString().ToLower() + "@" +
                    replacement.Name.Replace("@", Ampersand_Placeholder) + "@" +
                    replacement.NewClassName.Replace("@", Ampersand_Placeholder) + "@" +
                    replacement.OldClassParNum;
            }
            else
            {
                kv_value = replacement.ParamCount + "@" +
                    replacement.IsObject.ToString().ToLower() + "@" +
                    replacement.IsStatic.ToString().ToLower() + "@" +
                    replacement.Name.Replace("@", Ampersand_Placeholder) + "@" +
                    replacement.NewClassName.Replace("@", Ampersand_Placeholder) + "@" +
                    replacement.OldClassParNum;
            }

            // The pair's key is FunctionName, matching how Set_Function_Replacements reads the
            // name back from kv.Key.
            TorbeLio.FunctionReplacementsList.Add(new KeyValuePair<string, string>(replacement.FunctionName, kv_value));
        }
    }

    //Forces all defined functions to be replaced.
    public static void Convert_Function_Replacements(ref string txt)
    {
        foreach (CFunctionReplacement replacement in FunctionReplacementsList)
        {
            // Starting at -1 makes the first search begin at index 0.
            int currIndex = -1;

            //Checks that the current replacement isn't contained within a variable name.
            while ((currIndex = Constants.IndexOfVariant(txt, replacement.FunctionName + "(", currIndex + 1, false, true)) > -1)
            {
                // openPar is the '(' that ends the match, and closedPar is used as the end of the
                // argument text.
                int openPar = txt.IndexOf('(', currIndex);
                int closedPar = Constants.GetPositionCloseSymbol(txt, openPar, BracketType.Round);

                string pars = Constants.GetChildOrParentString(txt, openPar, closedPar).Trim();
                string[] parsList = null;

                // An empty argument list matches only rules whose ParamCount is 0.
                if (pars.Length == 0)
                {
                    if (replacement.ParamCount > 0)
                        continue;
                }
                else
                {
                    parsList = Constants.SplitIgnoringNested(pars, ',');

                    //Determines wether the parameters count is what's defined in the function replacements.
                    if (parsList.Length != replacement.ParamCount)
                        continue;
                }

                // Example: "push(s, x)" with IsObject, IsStatic, OldClassParNum 1 and Name "add"
                // gives parIndex 0, parameter "s" and newPars "x", so the text becomes "push(x)",
                // then "add(x)", then "s.add(x)".
                if (replacement.IsObject)
                {
                    //Inserts in the format:   "ParX.function()"
                    int parIndex = replacement.OldClassParNum - 1;
                    string parameter = parsList[parIndex].Trim();

                    if (replacement.IsStatic)
                    {
                        string newPars = "";
                        bool added = false;
                        for (int i = 0; i < parsList.Length; i++)
                        {
                            if (i != parIndex) //Don't add it.
                            {
                                if (added)
                                    newPars += ", ";
                                else
                                    added = true;
                                newPars += parsList[i].Trim();
                            }
                        }

                        Constants.ReplaceAt(ref txt, openPar + 1, closedPar - openPar - 1, newPars);
                    }
                    else
                    {
                        // Without IsStatic the whole argument list goes, so "size(s)" with Name
                        // "length" ends as "s.length".
                        txt = txt.Remove(openPar, 1 + closedPar - openPar); //Remove its parantheses.
                    }


                    // The rename must come before the insert, because inserting the prefix shifts
                    // every later position.
                    Constants.ReplaceAt(ref txt, currIndex, replacement.FunctionName.Length, replacement.Name); //Replace its function name.
                    txt = txt.Insert(currIndex, parameter + ".");
                }
                else
                {
                    //Inserts in the format:   class.function();
                    if (!replacement.IsStatic)
                    {
                        // The ')' is removed before the '(' so that openPar still points at the
                        // right character. For example "pi()" with NewClassName "Math" and Name
                        // "PI" becomes "Math.PI".
                        txt = txt.Remove(closedPar, 1);  //Remove its parantheses.
                        txt = txt.Remove(openPar, 1);  //Remove its parantheses.
                    }

                    Constants.ReplaceAt(ref txt, currIndex, replacement.FunctionName.Length, replacement.Name);  //Replace its function name.
                    txt = txt.Insert(currIndex, replacement.NewClassName + ".");
                    // Moving currIndex past the new prefix and name keeps the next search from
                    // matching the rewritten call again.
                    currIndex += replacement.NewClassName.Length + replacement.Name.Length; //Resume after the rewritten name.
                }
            }
        }
    }
}
