// Part of the TX Text Control stand-in: reads and writes the RTF of a text control's text and fields.
// A field is written as {\field\fldlock{\*\fldinst TXFIELD name}{\fldrslt text}} (\fldlock when it is
// read-only); fonts, colours and other destinations are skipped on reading.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace TXTextControl
{
    /// <summary>
    /// RTF to text and fields, and back.
    /// </summary>
    internal static class CRtf
    {
        private const string FIELD_INSTRUCTION = "TXFIELD";

        private static readonly HashSet<string> SKIPPED = new HashSet<string> {
            "fonttbl", "colortbl", "stylesheet", "info", "pict", "header", "footer", "listtable", "listoverridetable", "object" };

        /// <summary>
        /// A field being read: where its result text starts, whether it is locked, its instruction.
        /// </summary>
        private class CFieldState
        {
            public int Start = -1;
            public bool Locked;
            public readonly StringBuilder Instruction = new StringBuilder();
        }

        /// <summary>
        /// The state of one RTF group; a nested group starts from its parent's.
        /// </summary>
        private class CGroup
        {
            public bool Skip;
            public bool Instruction;
            public bool StarPending;
            public CFieldState Field;
            public bool OwnsField;

            public CGroup Enter()
            {
                CGroup group = new CGroup();
                group.Skip = Skip;
                group.Instruction = Instruction;
                group.Field = Field;
                return group;
            }
        }

        public static string Read(string rtf, List<TextField> fields)
        {
            StringBuilder text = new StringBuilder();
            Stack<CGroup> stack = new Stack<CGroup>();
            CGroup group = new CGroup();
            int skipChars = 0;
            int i = 0;
            while (i < rtf.Length)
            {
                char c = rtf[i];
                if (c == '{')
                {
                    stack.Push(group);
                    group = group.Enter();
                    i++;
                    continue;
                }
                if (c == '}')
                {
                    if (group.OwnsField && group.Field.Start >= 0)
                    {
                        string instruction = group.Field.Instruction.ToString().Trim();
                        if (instruction.StartsWith(FIELD_INSTRUCTION, StringComparison.Ordinal))
                        {
                            TextField field = new TextField();
                            field.Name = instruction.Substring(FIELD_INSTRUCTION.Length).Trim();
                            field.Editable = !group.Field.Locked;
                            field.StartIndex = group.Field.Start;
                            field.FieldLength = text.Length - group.Field.Start;
                            fields.Add(field);
                        }
                    }
                    group = stack.Count > 0 ? stack.Pop() : new CGroup();
                    i++;
                    continue;
                }
                if (c == '\r' || c == '\n')
                {
                    i++;
                    continue;
                }
                if (c != '\\')
                {
                    Emit(group, text, c, ref skipChars);
                    i++;
                    continue;
                }
                i++;
                if (i >= rtf.Length)
                {
                    break;
                }
                c = rtf[i];
                if (!char.IsLetter(c))
                {
                    i++;
                    switch (c)
                    {
                        case '*':
                            group.StarPending = true;
                            break;
                        case '\'':
                            if (i + 2 <= rtf.Length)
                            {
                                byte value = byte.Parse(rtf.Substring(i, 2), NumberStyles.HexNumber);
                                i += 2;
                                // A \'hh byte is always decoded as code page 1252, whatever
                                // \ansicpg the document declares, while RTF readers decode it in
                                // the declared code page.
                                Emit(group, text, Encoding.GetEncoding(1252).GetString(new byte[] { value })[0], ref skipChars);
                            }
                            break;
                        case '~':
                            Emit(group, text, '\u00a0', ref skipChars);
                            break;
                        case '\r':
                        case '\n':
                            Emit(group, text, '\n', ref skipChars);
                            break;
                        case '\\':
                        case '{':
                        case '}':
                            Emit(group, text, c, ref skipChars);
                            break;
                    }
                    continue;
                }
                int wordStart = i;
                while (i < rtf.Length && char.IsLetter(rtf[i]))
                {
                    i++;
                }
                string word = rtf.Substring(wordStart, i - wordStart);
                int paramStart = i;
                if (i < rtf.Length && (rtf[i] == '-' || char.IsDigit(rtf[i])))
                {
                    i++;
                    while (i < rtf.Length && char.IsDigit(rtf[i]))
                    {
                        i++;
                    }
                }
                int parameter = i > paramStart ? int.Parse(rtf.Substring(paramStart, i - paramStart), CultureInfo.InvariantCulture) : 0;
                if (i < rtf.Length && rtf[i] == ' ')
                {
                    i++;
                }
                bool bStar = group.StarPending;
                group.StarPending = false;
                switch (word)
                {
                    case "par":
                    case "line":
                        Emit(group, text, '\n', ref skipChars);
                        break;
                    case "tab":
                        Emit(group, text, '\t', ref skipChars);
                        break;
                    case "u":
                        Emit(group, text, (char)(parameter < 0 ? parameter + 65536 : parameter), ref skipChars);
                        skipChars = 1;
                        break;
                    case "field":
                        group.Field = new CFieldState();
                        group.OwnsField = true;
                        break;
                    case "fldlock":
                        if (group.Field != null)
                        {
                            group.Field.Locked = true;
                        }
                        break;
                    case "fldinst":
                        group.Instruction = true;
                        break;
                    case "fldrslt":
                        group.Instruction = false;
                        if (group.Field != null)
                        {
                            group.Field.Start = text.Length;
                        }
                        break;
                    default:
                        if (bStar || SKIPPED.Contains(word))
                        {
                            group.Skip = true;
                        }
                        break;
                }
            }
            return text.ToString();
        }

        private static void Emit(CGroup group, StringBuilder text, char c, ref int skipChars)
        {
            if (skipChars > 0)
            {
                skipChars--;
                return;
            }
            if (group.Skip)
            {
                return;
            }
            if (group.Instruction)
            {
                if (group.Field != null)
                {
                    group.Field.Instruction.Append(c);
                }
                return;
            }
            text.Append(c);
        }

        public static string Write(string text, IList<TextField> fields, Font font)
        {
            StringBuilder rtf = new StringBuilder();
            // Only the control's font name and size go into the output. Colours, bold and other
            // character formatting of the text are not written, unlike TX Text Control's RTF save,
            // which keeps them.
            rtf.Append(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fnil ").Append(font.Name).Append(";}}");
            rtf.Append(@"\f0\fs").Append((int)Math.Round(font.SizeInPoints * 2)).Append(' ');
            int position = 0;
            foreach (TextField field in fields)
            {
                Escape(rtf, text, position, field.StartIndex);
                rtf.Append(@"{\field");
                if (!field.Editable)
                {
                    rtf.Append(@"\fldlock");
                }
                rtf.Append(@"{\*\fldinst ").Append(FIELD_INSTRUCTION).Append(' ');
                Escape(rtf, field.Name ?? string.Empty, 0, (field.Name ?? string.Empty).Length);
                rtf.Append(@"}{\fldrslt ");
                Escape(rtf, text, field.StartIndex, field.StartIndex + field.FieldLength);
                rtf.Append("}}");
                position = field.StartIndex + field.FieldLength;
            }
            Escape(rtf, text, position, text.Length);
            rtf.Append('}');
            return rtf.ToString();
        }

        private static void Escape(StringBuilder rtf, string text, int start, int end)
        {
            for (int i = start; i < end; i++)
            {
                char c = text[i];
                switch (c)
                {
                    case '\\':
                    case '{':
                    case '}':
                        rtf.Append('\\').Append(c);
                        break;
                    case '\n':
                        rtf.Append(@"\par ");
                        break;
                    case '\r':
                        break;
                    case '\t':
                        rtf.Append(@"\tab ");
                        break;
                    default:
                        if (c > 127)
                        {
                            rtf.Append(@"\u").Append(((short)c).ToString(CultureInfo.InvariantCulture)).Append('?');
                        }
                        else
                        {
                            rtf.Append(c);
                        }
                        break;
                }
            }
        }
    }
}
