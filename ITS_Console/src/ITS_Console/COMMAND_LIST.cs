/*
 * Maps typed console text to enumeration members through reflection. Each member of enCMD_List or
 * enCMD_Parms_List carries one or more CommandAliasAttribute entries, and the parsers scan those
 * aliases and return the member whose alias matches. An alias with HasValue set matches as a
 * prefix, so trailing argument text is allowed; otherwise the whole input must equal it.
 * Comparisons ignore case, and no match yields None.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace ITS_Console
{
    public static class CommandExtensions
    {
        /// <summary>
        /// Returns the first field whose alias matches, so when aliases overlap as prefixes the
        /// field reached first wins: a prefix alias "fr" would match "freq=5" before a later
        /// "freq". Unlike ParseCommand, a leading dot gets no suffix treatment here.
        /// </summary>
        public static enCMD_Parms_List ParseCommandParms(this string input)
        {
            FieldInfo[] fields = typeof(enCMD_Parms_List).GetFields();

            foreach (var field in fields)
            {
                var attributes = (CommandAliasAttribute[])field.GetCustomAttributes(typeof(CommandAliasAttribute), false);

                foreach (var attr in attributes)
                {
                    foreach (var alias in attr.Alias)
                    {
                        if (attr.HasValue)
                        {
                            if (input.StartsWith(alias, StringComparison.OrdinalIgnoreCase))
                            {
                                return (enCMD_Parms_List)field.GetValue(null);
                            }
                        }
                        else
                        {
                            if (input.Equals(alias, StringComparison.OrdinalIgnoreCase))
                            {
                                return (enCMD_Parms_List)field.GetValue(null);
                            }
                        }
                    }
                }
            }
            return enCMD_Parms_List.None;
        }

        /// <summary>
        /// Checks the input only against the aliases of assign_enCMD and answers that member or
        /// None, instead of searching every command.
        /// </summary>
        public static enCMD_List ParseCommand(string input, enCMD_List assign_enCMD)
        {
            if (assign_enCMD == enCMD_List.None)
            {
                return enCMD_List.None;
            }

            FieldInfo field = typeof(enCMD_List).GetField(assign_enCMD.ToString());

            // GetField finds nothing when assign_enCMD holds a number with no named member; in
            // that case every command is searched instead.
            if (field == null)
            {
                return ParseCommand(input);
            }

            var attributes = (CommandAliasAttribute[])field.GetCustomAttributes(typeof(CommandAliasAttribute), false);
            foreach (var attr in attributes)
            {
                foreach (var alias in attr.Alias)
                {
                    if (attr.HasValue)
                    {
                        // An alias beginning with a dot is matched at the end of the input, so
                        // ".bin" accepts "fw.BIN"; other value-taking aliases are matched at the
                        // start.
                        if (alias.StartsWith(".") ? input.EndsWith(alias, StringComparison.OrdinalIgnoreCase) : input.StartsWith(alias, StringComparison.OrdinalIgnoreCase))
                        {
                            return assign_enCMD;
                        }
                    }
                    else
                    {
                        if (input.Equals(alias, StringComparison.OrdinalIgnoreCase))
                        {
                            return assign_enCMD;
                        }
                    }
                }
            }
            return enCMD_List.None;
        }

        /// <summary>
        /// Full search over every enCMD_List field with the same suffix, prefix and exact rules;
        /// the first match found is returned.
        /// </summary>
        public static enCMD_List ParseCommand(string input)
        {
            FieldInfo[] fields = typeof(enCMD_List).GetFields();

            foreach (var field in fields)
            {
                var attributes = (CommandAliasAttribute[])field.GetCustomAttributes(typeof(CommandAliasAttribute), false);

                foreach (var attr in attributes)
                {
                    foreach (var alias in attr.Alias)
                    {
                        if (attr.HasValue)
                        {
                            if (alias.StartsWith(".") ? input.EndsWith(alias, StringComparison.OrdinalIgnoreCase) : input.StartsWith(alias, StringComparison.OrdinalIgnoreCase))
                            {
                                return (enCMD_List)field.GetValue(null);
                            }
                        }
                        else
                        {
                            if (input.Equals(alias, StringComparison.OrdinalIgnoreCase))
                            {
                                return (enCMD_List)field.GetValue(null);
                            }
                        }
                    }
                }
            }
            return enCMD_List.None;
        }

        public static List<string> GetCommandAliases(enCMD_List command)
        {
            FieldInfo field = typeof(enCMD_List).GetField(command.ToString());
            var attributes = (CommandAliasAttribute[])field.GetCustomAttributes(typeof(CommandAliasAttribute), false);
            // Flattens the aliases of all attributes on the member into one list; a member with no
            // attribute gives an empty list.
            return attributes.SelectMany(attr => attr.Alias).ToList();
        }
    }

    /// <summary>
    /// AllowMultiple lets one enumeration field carry several attributes, each with its own
    /// HasValue, so exact and prefix aliases can be mixed on one command.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class CommandAliasAttribute : Attribute
    {
        public string[] Alias { get; set; }

        public Boolean HasValue { get; set; }

        public CommandAliasAttribute(Boolean hasValue, params string[] aliases)
        {
            HasValue = hasValue;
            Alias = aliases;
        }
    }
}
