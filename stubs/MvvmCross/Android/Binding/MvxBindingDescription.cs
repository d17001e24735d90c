// Stand-in for the MvvmCross 9.0 binding-text parser: reads a `local:MvxBind` value such as
// "Text UserName; Click LoginClickCommand; Visible IsBusy, Converter=BoolReverseConverter" or the converter-call
// form "Visible BoolReverseConverter(IsBusy)". Each declaration: the view property, the source path (dotted, "."
// or empty for the data context itself), and optional Converter, ConverterParameter, Mode and FallbackValue.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace MvvmCross.Binding
{
    public enum MvxBindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource,
    }

    public class MvxBindingDescription
    {
        public string TargetName { get; set; }
        public string SourcePath { get; set; } = "";
        public string ConverterName { get; set; }
        public object ConverterParameter { get; set; }
        public object FallbackValue { get; set; }
        public MvxBindingMode Mode { get; set; }

        public static List<MvxBindingDescription> Parse(string text)
        {
            var result = new List<MvxBindingDescription>();
            foreach (var declaration in Split(text ?? "", ';'))
            {
                var trimmed = declaration.Trim();
                if (trimmed.Length == 0)
                    continue;
                var space = Regex.Match(trimmed, @"\s");
                var description = new MvxBindingDescription { TargetName = space.Success ? trimmed.Substring(0, space.Index) : trimmed };
                var parts = Split(space.Success ? trimmed.Substring(space.Index) : "", ',');
                var source = parts[0].Trim();
                // Only one converter call is recognised, and its first argument is always taken as
                // a source path. MvvmCross binding text also allows nested converter calls,
                // combiners and quoted literals as the source, and this stub evaluates none of
                // them.
                var call = Regex.Match(source, @"^(\w+)\((.*)\)$");
                if (call.Success)
                {
                    description.ConverterName = call.Groups[1].Value;
                    var args = Split(call.Groups[2].Value, ',');
                    source = args[0].Trim();
                    if (args.Count > 1)
                        description.ConverterParameter = Literal(args[1]);
                }
                description.SourcePath = source == "." ? "" : source;
                for (int i = 1; i < parts.Count; i++)
                {
                    var pair = parts[i].Split('=', 2);
                    var value = pair.Length > 1 ? pair[1].Trim() : "";
                    switch (pair[0].Trim())
                    {
                        case "Converter": description.ConverterName = value; break;
                        case "ConverterParameter": description.ConverterParameter = Literal(value); break;
                        case "FallbackValue": description.FallbackValue = Literal(value); break;
                        case "Mode": description.Mode = Enum.Parse<MvxBindingMode>(value, true); break;
                    }
                }
                result.Add(description);
            }
            return result;
        }

        // A quoted string, a number, true/false/null, or the bare text.
        private static object Literal(string text)
        {
            text = text.Trim();
            if (text.Length >= 2 && (text[0] == '\'' || text[0] == '"') && text[^1] == text[0])
                return text.Substring(1, text.Length - 2);
            if (text == "null")
                return null;
            if (bool.TryParse(text, out var b))
                return b;
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i))
                return i;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var d))
                return d;
            return text;
        }

        // Splits at `separator` outside quotes and brackets.
        private static List<string> Split(string text, char separator)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            int depth = 0;
            char quote = '\0';
            foreach (var c in text)
            {
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '\'' || c == '"')
                    quote = c;
                else if (c == '(' || c == '[')
                    depth++;
                else if (c == ')' || c == ']')
                    depth--;
                else if (c == separator && depth == 0)
                {
                    parts.Add(current.ToString());
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            parts.Add(current.ToString());
            return parts;
        }
    }
}
