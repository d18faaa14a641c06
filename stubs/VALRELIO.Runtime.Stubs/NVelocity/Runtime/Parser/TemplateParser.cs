// Stand-in for the third-party NVelocity template engine, which no registry serves.
// Turns VTL text into a tree of nodes in three steps: scan the text into segments (text, references, directives,
// comments), drop the indentation and line end of every line that holds only directives and comments (so such a line
// leaves no blank line), then nest the segments into blocks at #if/#foreach/#macro ... #end.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using NVelocity.Exception;

namespace NVelocity.Runtime.Parser
{
    internal sealed class ParsedTemplate
    {
        public Block Root;
        public Dictionary<string, Macro> Macros;
    }

    internal enum SegmentKind
    {
        Text,
        Newline,
        Reference,
        Comment,
        Set,
        If,
        ElseIf,
        Else,
        End,
        Foreach,
        Macro,
        MacroCall,
        Parse,
        Include,
        Stop,
        Break
    }

    internal sealed class Segment
    {
        public SegmentKind Kind;
        public string Text;
        public Node Node;
        public Expr Expr;
        public string Name;
        public List<string> Parameters;
        public int Line;
        public int Column;
    }

    internal sealed class TemplateParser
    {
        private static readonly HashSet<string> blockWords = new HashSet<string> { "else", "end", "stop", "break" };
        private static readonly HashSet<string> argumentWords = new HashSet<string> { "set", "if", "elseif", "foreach", "macro", "parse", "include" };

        private readonly string source;
        private readonly string templateName;
        private readonly Func<string, bool> isLibraryMacro;
        private readonly HashSet<string> macroNames = new HashSet<string>();
        private readonly List<int> lineStarts = new List<int>();
        private int pos;
        private int end;

        private TemplateParser(string source, string templateName, Func<string, bool> isLibraryMacro)
        {
            this.source = source;
            this.templateName = templateName;
            this.isLibraryMacro = isLibraryMacro ?? (name => false);
            this.end = source.Length;
            this.lineStarts.Add(0);
            for (int i = 0; i < source.Length; i++)
            {
                if (source[i] == '\n')
                {
                    this.lineStarts.Add(i + 1);
                }
            }
        }

        /// <param name="isLibraryMacro">whether a name is a macro known already (then "#name (" with blanks is a call too)</param>
        public static ParsedTemplate Parse(string source, string templateName, Func<string, bool> isLibraryMacro)
        {
            TemplateParser parser = new TemplateParser(source ?? string.Empty, templateName, isLibraryMacro);
            List<Segment> segments = Gobble(parser.Scan());
            Dictionary<string, Macro> macros = new Dictionary<string, Macro>();
            Block root = parser.Build(segments, macros);
            return new ParsedTemplate { Root = root, Macros = macros };
        }

        #region scanning

        private List<Segment> Scan()
        {
            List<Segment> segments = new List<Segment>();
            StringBuilder text = new StringBuilder();
            while (this.pos < this.end)
            {
                char c = this.source[this.pos];
                if (c == '\\')
                {
                    int run = this.pos;
                    while (run < this.end && this.source[run] == '\\')
                    {
                        run++;
                    }
                    int count = run - this.pos;
                    if (run < this.end && ((this.source[run] == '$' && this.StartsReference(run)) || (this.source[run] == '#' && this.StartsDirective(run))))
                    {
                        // \$x and \#if are literal; \\ before them is one backslash
                        text.Append('\\', count / 2);
                        // For \$x this stub always drops the backslash and keeps $x as text,
                        // whether or not $x has a value. Velocity does that only when the
                        // reference has a value, and renders \$x unchanged when it has none.
                        if (count % 2 == 1)
                        {
                            text.Append(this.source[run]);
                            run++;
                        }
                    }
                    else
                    {
                        text.Append('\\', count);
                    }
                    this.pos = run;
                    continue;
                }
                if (c == '$')
                {
                    int start = this.pos;
                    ReferenceExpr reference = this.ParseReference(true);
                    if (reference != null)
                    {
                        Flush(text, segments);
                        segments.Add(new Segment { Kind = SegmentKind.Reference, Node = new ReferenceNode(reference) });
                        continue;
                    }
                    this.pos = start + 1;
                    text.Append('$');
                    continue;
                }
                if (c == '#' && this.TryHash(text, segments))
                {
                    continue;
                }
                text.Append(c);
                this.pos++;
            }
            Flush(text, segments);
            return segments;
        }

        private static void Flush(StringBuilder text, List<Segment> segments)
        {
            if (text.Length > 0)
            {
                segments.Add(new Segment { Kind = SegmentKind.Text, Text = text.ToString() });
                text.Length = 0;
            }
        }

        private bool StartsReference(int at)
        {
            int p = at + 1;
            if (p < this.end && this.source[p] == '!')
            {
                p++;
            }
            if (p < this.end && this.source[p] == '{')
            {
                p++;
            }
            return p < this.end && IsIdentifierStart(this.source[p]);
        }

        /// <summary>Whether the '#' at this position starts a comment, an unparsed block or a directive.</summary>
        private bool StartsDirective(int at)
        {
            if (at + 1 < this.end && (this.source[at + 1] == '#' || this.source[at + 1] == '*'))
            {
                return true;
            }
            if (at + 2 < this.end && this.source[at + 1] == '[' && this.source[at + 2] == '[')
            {
                return true;
            }
            string name;
            int afterName;
            return this.ReadDirectiveName(at, out name, out afterName) && this.DirectiveFollows(name, afterName);
        }

        /// <summary>Reads "#name" or "#{name}" at the position.</summary>
        private bool ReadDirectiveName(int at, out string name, out int afterName)
        {
            name = null;
            afterName = at;
            int p = at + 1;
            bool braced = p < this.end && this.source[p] == '{';
            if (braced)
            {
                p++;
            }
            if (!(p < this.end && IsLetter(this.source[p])))
            {
                return false;
            }
            int start = p;
            while (p < this.end && IsIdentifierPart(this.source[p]))
            {
                p++;
            }
            name = this.source.Substring(start, p - start);
            if (braced)
            {
                if (!(p < this.end && this.source[p] == '}'))
                {
                    return false;
                }
                p++;
            }
            afterName = p;
            return true;
        }

        /// <summary>
        /// #else, #end, #stop, #break stand alone; #set, #if, ... need '(' (blanks allowed before it). Any other
        /// #name is a macro call when '(' follows at once, or after blanks when the macro is known; else it is text
        /// (so #region, #endregion, #if DEBUG pass through).
        /// </summary>
        private bool DirectiveFollows(string name, int afterName)
        {
            if (blockWords.Contains(name))
            {
                return true;
            }
            if (afterName < this.end && this.source[afterName] == '(')
            {
                return true;
            }
            int q = this.SkipBlanks(afterName);
            return q < this.end && this.source[q] == '(' && (argumentWords.Contains(name) || this.IsKnownMacro(name));
        }

        private bool IsKnownMacro(string name)
        {
            return this.macroNames.Contains(name) || this.isLibraryMacro(name);
        }

        private int SkipBlanks(int p)
        {
            while (p < this.end && (this.source[p] == ' ' || this.source[p] == '\t'))
            {
                p++;
            }
            return p;
        }

        private bool TryHash(StringBuilder text, List<Segment> segments)
        {
            int start = this.pos;
            if (start + 1 < this.end && this.source[start + 1] == '#')
            {
                // ## comment, to the end of the line (the line end stays)
                int stop = start + 2;
                while (stop < this.end && this.source[stop] != '\n')
                {
                    stop++;
                }
                if (stop < this.end && stop > start + 2 && this.source[stop - 1] == '\r')
                {
                    stop--;
                }
                // In Velocity a ## comment takes its line end with it, so "text ##" at the end of
                // a line joins that line to the next. Here the line end stays. It goes only when
                // Gobble drops a line that holds nothing but directives, comments and blanks.
                Flush(text, segments);
                segments.Add(new Segment { Kind = SegmentKind.Comment });
                this.pos = stop;
                return true;
            }
            if (start + 1 < this.end && this.source[start + 1] == '*')
            {
                int close = this.source.IndexOf("*#", start + 2, this.end - start - 2, StringComparison.Ordinal);
                if (close < 0)
                {
                    throw this.Error(start, "#* comment is not closed by *#");
                }
                Flush(text, segments);
                segments.Add(new Segment { Kind = SegmentKind.Comment });
                this.pos = close + 2;
                return true;
            }
            if (start + 2 < this.end && this.source[start + 1] == '[' && this.source[start + 2] == '[')
            {
                int close = this.source.IndexOf("]]#", start + 3, this.end - start - 3, StringComparison.Ordinal);
                if (close < 0)
                {
                    throw this.Error(start, "#[[ is not closed by ]]#");
                }
                text.Append(this.source, start + 3, close - start - 3);
                this.pos = close + 3;
                return true;
            }
            string name;
            int afterName;
            if (!this.ReadDirectiveName(start, out name, out afterName) || !this.DirectiveFollows(name, afterName))
            {
                return false;
            }
            int line, column;
            this.LineColumn(start, out line, out column);
            if (blockWords.Contains(name))
            {
                Flush(text, segments);
                SegmentKind kind = name == "else" ? SegmentKind.Else : name == "end" ? SegmentKind.End : name == "stop" ? SegmentKind.Stop : SegmentKind.Break;
                Node node = kind == SegmentKind.Stop ? new StopNode() : kind == SegmentKind.Break ? (Node)new BreakNode() : null;
                segments.Add(new Segment { Kind = kind, Node = node, Line = line, Column = column });
                this.pos = afterName;
                return true;
            }
            this.pos = this.SkipBlanks(afterName) + 1;
            if (argumentWords.Contains(name))
            {
                Segment directive = this.ParseDirective(name, line, column);
                Flush(text, segments);
                segments.Add(directive);
                return true;
            }
            List<Expr> arguments;
            try
            {
                arguments = this.ParseMacroArguments();
            }
            catch (ParseErrorException)
            {
                if (this.IsKnownMacro(name))
                {
                    throw;
                }
                // "#word(...)" that is no macro call: text
                this.pos = start;
                return false;
            }
            Flush(text, segments);
            segments.Add(new Segment
            {
                Kind = SegmentKind.MacroCall,
                Node = new MacroCallNode(name, arguments, this.source.Substring(start, this.pos - start), this.templateName, line, column),
                Line = line,
                Column = column
            });
            return true;
        }

        /// <summary>The arguments of #set, #if, #elseif, #foreach, #macro, #parse, #include; pos is after '('.</summary>
        private Segment ParseDirective(string name, int line, int column)
        {
            Segment segment = new Segment { Line = line, Column = column };
            switch (name)
            {
                case "set":
                    this.SkipSpace();
                    if (!(this.pos < this.end && this.source[this.pos] == '$'))
                    {
                        throw this.Error(this.pos, "#set needs a reference on its left side");
                    }
                    ReferenceExpr target = this.ParseReference(false);
                    this.SkipSpace();
                    this.Expect('=');
                    Expr value = this.ParseExpression();
                    this.SkipSpace();
                    this.Expect(')');
                    segment.Kind = SegmentKind.Set;
                    segment.Node = new SetNode(target, value);
                    break;
                case "if":
                case "elseif":
                    segment.Kind = name == "if" ? SegmentKind.If : SegmentKind.ElseIf;
                    segment.Expr = this.ParseExpression();
                    this.SkipSpace();
                    this.Expect(')');
                    break;
                case "foreach":
                    this.SkipSpace();
                    segment.Kind = SegmentKind.Foreach;
                    segment.Name = this.ParseVariableName();
                    this.SkipSpace();
                    if (!this.TryWord("in"))
                    {
                        throw this.Error(this.pos, "#foreach needs 'in'");
                    }
                    segment.Expr = this.ParseExpression();
                    this.SkipSpace();
                    this.Expect(')');
                    break;
                case "macro":
                    this.SkipSpace();
                    segment.Kind = SegmentKind.Macro;
                    segment.Name = this.ReadIdentifier();
                    if (segment.Name == null)
                    {
                        throw this.Error(this.pos, "#macro needs a name");
                    }
                    segment.Parameters = new List<string>();
                    while (true)
                    {
                        this.SkipSpace();
                        if (this.pos >= this.end)
                        {
                            throw this.Error(this.pos, "')' expected");
                        }
                        if (this.source[this.pos] == ',')
                        {
                            this.pos++;
                            continue;
                        }
                        if (this.source[this.pos] == ')')
                        {
                            this.pos++;
                            break;
                        }
                        segment.Parameters.Add(this.ParseVariableName());
                    }
                    this.macroNames.Add(segment.Name);
                    break;
                case "parse":
                    List<Expr> parseArguments = this.ParseMacroArguments();
                    if (parseArguments.Count != 1)
                    {
                        throw this.Error(this.pos, "#parse takes one template name");
                    }
                    segment.Kind = SegmentKind.Parse;
                    segment.Node = new ParseNode(parseArguments[0], this.templateName, line, column);
                    break;
                default:
                    segment.Kind = SegmentKind.Include;
                    segment.Node = new IncludeNode(this.ParseMacroArguments());
                    break;
            }
            return segment;
        }

        /// <summary>$name (or ${name}) as a loop variable or macro parameter.</summary>
        private string ParseVariableName()
        {
            this.Expect('$');
            bool braced = this.pos < this.end && this.source[this.pos] == '{';
            if (braced)
            {
                this.pos++;
            }
            string name = this.ReadIdentifier();
            if (name == null)
            {
                throw this.Error(this.pos, "variable name expected");
            }
            if (braced)
            {
                this.Expect('}');
            }
            return name;
        }

        /// <summary>Arguments separated by blanks or commas, up to ')'; pos is after '('.</summary>
        private List<Expr> ParseMacroArguments()
        {
            List<Expr> arguments = new List<Expr>();
            while (true)
            {
                this.SkipSpace();
                if (this.pos >= this.end)
                {
                    throw this.Error(this.pos, "')' expected");
                }
                if (this.source[this.pos] == ')')
                {
                    this.pos++;
                    return arguments;
                }
                if (this.source[this.pos] == ',')
                {
                    this.pos++;
                    continue;
                }
                arguments.Add(this.ParseUnary());
            }
        }

        #endregion

        #region references and expressions

        /// <summary>
        /// $a, $!a, ${a}, $!{a} with .Property, .Method(args) and [index] parts. In text (lenient) a part that
        /// does not parse ends the reference before it (so "$x[]" is $x and "[]"), and a reference that does not
        /// parse gives null; in expressions it is an error.
        /// </summary>
        private ReferenceExpr ParseReference(bool lenient)
        {
            int start = this.pos;
            int p = start + 1;
            bool silent = false, braced = false;
            if (p < this.end && this.source[p] == '!')
            {
                silent = true;
                p++;
            }
            if (p < this.end && this.source[p] == '{')
            {
                braced = true;
                p++;
            }
            if (!(p < this.end && IsIdentifierStart(this.source[p])))
            {
                if (lenient)
                {
                    return null;
                }
                throw this.Error(start, "reference expected");
            }
            int rootStart = p;
            while (p < this.end && IsIdentifierPart(this.source[p]))
            {
                p++;
            }
            ReferenceExpr reference = new ReferenceExpr { Root = this.source.Substring(rootStart, p - rootStart), Silent = silent, TemplateName = this.templateName };
            this.LineColumn(start, out reference.Line, out reference.Column);
            while (p < this.end)
            {
                if (this.source[p] == '.' && p + 1 < this.end && IsIdentifierStart(this.source[p + 1]))
                {
                    int q = p + 1;
                    while (q < this.end && IsIdentifierPart(this.source[q]))
                    {
                        q++;
                    }
                    string member = this.source.Substring(p + 1, q - p - 1);
                    if (q < this.end && this.source[q] == '(')
                    {
                        this.pos = q + 1;
                        try
                        {
                            List<Expr> arguments = this.ParseCallArguments();
                            reference.Parts.Add(new MethodPart { Name = member, Arguments = arguments });
                            p = this.pos;
                        }
                        catch (ParseErrorException)
                        {
                            if (!lenient)
                            {
                                throw;
                            }
                            break;
                        }
                    }
                    else
                    {
                        reference.Parts.Add(new PropertyPart { Name = member });
                        p = q;
                    }
                    continue;
                }
                if (this.source[p] == '[')
                {
                    this.pos = p + 1;
                    try
                    {
                        Expr index = this.ParseExpression();
                        this.SkipSpace();
                        this.Expect(']');
                        reference.Parts.Add(new IndexPart { Name = "[]", Index = index });
                        p = this.pos;
                    }
                    catch (ParseErrorException)
                    {
                        if (!lenient)
                        {
                            throw;
                        }
                        break;
                    }
                    continue;
                }
                break;
            }
            if (braced)
            {
                if (!(p < this.end && this.source[p] == '}'))
                {
                    if (lenient)
                    {
                        this.pos = start;
                        return null;
                    }
                    throw this.Error(p, "'}' expected");
                }
                p++;
            }
            this.pos = p;
            reference.Literal = this.source.Substring(start, p - start);
            return reference;
        }

        /// <summary>Comma-separated expressions up to ')'; pos is after '('.</summary>
        private List<Expr> ParseCallArguments()
        {
            List<Expr> arguments = new List<Expr>();
            this.SkipSpace();
            if (this.pos < this.end && this.source[this.pos] == ')')
            {
                this.pos++;
                return arguments;
            }
            while (true)
            {
                arguments.Add(this.ParseExpression());
                this.SkipSpace();
                if (this.pos < this.end && this.source[this.pos] == ',')
                {
                    this.pos++;
                    continue;
                }
                this.Expect(')');
                return arguments;
            }
        }

        private Expr ParseExpression()
        {
            return this.ParseOr();
        }

        private Expr ParseOr()
        {
            Expr left = this.ParseAnd();
            while (this.TrySymbol("||") || this.TryWord("or"))
            {
                left = new BinaryExpr("||", left, this.ParseAnd());
            }
            return left;
        }

        private Expr ParseAnd()
        {
            Expr left = this.ParseEquality();
            while (this.TrySymbol("&&") || this.TryWord("and"))
            {
                left = new BinaryExpr("&&", left, this.ParseEquality());
            }
            return left;
        }

        private Expr ParseEquality()
        {
            Expr left = this.ParseRelational();
            while (true)
            {
                if (this.TrySymbol("==") || this.TryWord("eq"))
                {
                    left = new BinaryExpr("==", left, this.ParseRelational());
                }
                else if (this.TrySymbol("!=") || this.TryWord("ne"))
                {
                    left = new BinaryExpr("!=", left, this.ParseRelational());
                }
                else
                {
                    return left;
                }
            }
        }

        private Expr ParseRelational()
        {
            Expr left = this.ParseAdditive();
            while (true)
            {
                string op = this.TrySymbol("<=") || this.TryWord("le") ? "<="
                    : this.TrySymbol(">=") || this.TryWord("ge") ? ">="
                    : this.TrySymbol("<") || this.TryWord("lt") ? "<"
                    : this.TrySymbol(">") || this.TryWord("gt") ? ">"
                    : null;
                if (op == null)
                {
                    return left;
                }
                left = new BinaryExpr(op, left, this.ParseAdditive());
            }
        }

        private Expr ParseAdditive()
        {
            Expr left = this.ParseMultiplicative();
            while (true)
            {
                if (this.TrySymbol("+"))
                {
                    left = new BinaryExpr("+", left, this.ParseMultiplicative());
                }
                else if (this.TrySymbol("-"))
                {
                    left = new BinaryExpr("-", left, this.ParseMultiplicative());
                }
                else
                {
                    return left;
                }
            }
        }

        private Expr ParseMultiplicative()
        {
            Expr left = this.ParseUnary();
            while (true)
            {
                string op = this.TrySymbol("*") ? "*" : this.TrySymbol("/") ? "/" : this.TrySymbol("%") ? "%" : null;
                if (op == null)
                {
                    return left;
                }
                left = new BinaryExpr(op, left, this.ParseUnary());
            }
        }

        private Expr ParseUnary()
        {
            this.SkipSpace();
            if (this.pos < this.end && this.source[this.pos] == '!' && !(this.pos + 1 < this.end && this.source[this.pos + 1] == '='))
            {
                this.pos++;
                return new UnaryExpr("!", this.ParseUnary());
            }
            if (this.TryWord("not"))
            {
                return new UnaryExpr("!", this.ParseUnary());
            }
            if (this.pos < this.end && this.source[this.pos] == '-')
            {
                this.pos++;
                Expr operand = this.ParseUnary();
                LiteralExpr literal = operand as LiteralExpr;
                if (literal != null && Operators.IsNumeric(literal.Value))
                {
                    return new LiteralExpr(Operators.Arithmetic("-", 0, literal.Value));
                }
                return new UnaryExpr("-", operand);
            }
            return this.ParsePrimary();
        }

        private Expr ParsePrimary()
        {
            this.SkipSpace();
            if (this.pos >= this.end)
            {
                throw this.Error(this.pos, "expression expected");
            }
            char c = this.source[this.pos];
            switch (c)
            {
                case '(':
                    this.pos++;
                    Expr inner = this.ParseExpression();
                    this.SkipSpace();
                    this.Expect(')');
                    return inner;
                case '"':
                    return this.ParseDoubleQuoted();
                case '\'':
                    return this.ParseSingleQuoted();
                case '[':
                    return this.ParseListOrRange();
                case '{':
                    return this.ParseMap();
                case '$':
                    return this.ParseReference(false);
            }
            if (c >= '0' && c <= '9')
            {
                return this.ParseNumber();
            }
            int start = this.pos;
            string word = this.ReadIdentifier();
            switch (word)
            {
                case "true":
                    return new LiteralExpr(true);
                case "false":
                    return new LiteralExpr(false);
                case "null":
                    return new LiteralExpr(null);
            }
            throw this.Error(start, word == null ? "unexpected '" + c + "'" : "unexpected word '" + word + "'");
        }

        private Expr ParseNumber()
        {
            int start = this.pos;
            while (this.pos < this.end && char.IsDigit(this.source[this.pos]))
            {
                this.pos++;
            }
            bool fraction = this.pos + 1 < this.end && this.source[this.pos] == '.' && char.IsDigit(this.source[this.pos + 1]);
            if (fraction)
            {
                this.pos++;
                while (this.pos < this.end && char.IsDigit(this.source[this.pos]))
                {
                    this.pos++;
                }
            }
            string text = this.source.Substring(start, this.pos - start);
            if (!fraction)
            {
                int small;
                if (int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out small))
                {
                    return new LiteralExpr(small);
                }
                long large;
                if (long.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out large))
                {
                    return new LiteralExpr(large);
                }
            }
            return new LiteralExpr(double.Parse(text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture));
        }

        /// <summary>"..." : \" and "" stand for a quote; $refs and directives inside are rendered at merge time.</summary>
        private Expr ParseDoubleQuoted()
        {
            int open = this.pos;
            int i = open + 1;
            while (true)
            {
                if (i >= this.end)
                {
                    throw this.Error(open, "string is not closed");
                }
                char c = this.source[i];
                if (c == '\\' && i + 1 < this.end && this.source[i + 1] == '"')
                {
                    i += 2;
                    continue;
                }
                if (c == '"')
                {
                    if (i + 1 < this.end && this.source[i + 1] == '"' && i > open + 1)
                    {
                        i += 2;
                        continue;
                    }
                    break;
                }
                i++;
            }
            string content = this.source.Substring(open + 1, i - open - 1);
            if (content.IndexOf('$') < 0 && content.IndexOf('#') < 0)
            {
                this.pos = i + 1;
                return new LiteralExpr(UnescapeQuotes(content, '"'));
            }
            int savedEnd = this.end;
            this.pos = open + 1;
            this.end = i;
            List<Segment> segments;
            try
            {
                segments = this.Scan();
            }
            finally
            {
                this.end = savedEnd;
            }
            this.pos = i + 1;
            foreach (Segment segment in segments)
            {
                if (segment.Kind == SegmentKind.Text)
                {
                    segment.Text = UnescapeQuotes(segment.Text, '"');
                }
            }
            return new InterpolatedExpr(this.Build(segments, new Dictionary<string, Macro>()));
        }

        /// <summary>'...' : literal text, '' stands for a quote.</summary>
        private Expr ParseSingleQuoted()
        {
            int open = this.pos;
            int i = open + 1;
            while (true)
            {
                if (i >= this.end)
                {
                    throw this.Error(open, "string is not closed");
                }
                if (this.source[i] == '\'')
                {
                    if (i + 1 < this.end && this.source[i + 1] == '\'' && i > open + 1)
                    {
                        i += 2;
                        continue;
                    }
                    break;
                }
                i++;
            }
            this.pos = i + 1;
            return new LiteralExpr(this.source.Substring(open + 1, i - open - 1).Replace("''", "'"));
        }

        private static string UnescapeQuotes(string text, char quote)
        {
            if (text.IndexOf(quote) < 0)
            {
                return text;
            }
            StringBuilder result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if ((c == '\\' || c == quote) && i + 1 < text.Length && text[i + 1] == quote)
                {
                    result.Append(quote);
                    i++;
                    continue;
                }
                result.Append(c);
            }
            return result.ToString();
        }

        /// <summary>[a, b, ...] or [from..to].</summary>
        private Expr ParseListOrRange()
        {
            this.pos++;
            this.SkipSpace();
            List<Expr> items = new List<Expr>();
            if (this.pos < this.end && this.source[this.pos] == ']')
            {
                this.pos++;
                return new ListExpr(items);
            }
            Expr first = this.ParseExpression();
            this.SkipSpace();
            if (this.pos + 1 < this.end && this.source[this.pos] == '.' && this.source[this.pos + 1] == '.')
            {
                this.pos += 2;
                Expr last = this.ParseExpression();
                this.SkipSpace();
                this.Expect(']');
                return new RangeExpr(first, last);
            }
            items.Add(first);
            while (this.pos < this.end && this.source[this.pos] == ',')
            {
                this.pos++;
                items.Add(this.ParseExpression());
                this.SkipSpace();
            }
            this.Expect(']');
            return new ListExpr(items);
        }

        /// <summary>{key : value, ...}.</summary>
        private Expr ParseMap()
        {
            this.pos++;
            List<KeyValuePair<Expr, Expr>> entries = new List<KeyValuePair<Expr, Expr>>();
            this.SkipSpace();
            if (this.pos < this.end && this.source[this.pos] == '}')
            {
                this.pos++;
                return new MapExpr(entries);
            }
            while (true)
            {
                Expr key = this.ParseExpression();
                this.SkipSpace();
                this.Expect(':');
                Expr value = this.ParseExpression();
                entries.Add(new KeyValuePair<Expr, Expr>(key, value));
                this.SkipSpace();
                if (this.pos < this.end && this.source[this.pos] == ',')
                {
                    this.pos++;
                    continue;
                }
                this.Expect('}');
                return new MapExpr(entries);
            }
        }

        private bool TrySymbol(string symbol)
        {
            this.SkipSpace();
            // callers try "<=" before "<" and ">=" before ">"
            if (this.pos + symbol.Length <= this.end && string.CompareOrdinal(this.source, this.pos, symbol, 0, symbol.Length) == 0)
            {
                this.pos += symbol.Length;
                return true;
            }
            return false;
        }

        private bool TryWord(string word)
        {
            this.SkipSpace();
            int after = this.pos + word.Length;
            if (after <= this.end && string.CompareOrdinal(this.source, this.pos, word, 0, word.Length) == 0
                && (after == this.end || !IsIdentifierPart(this.source[after])))
            {
                this.pos = after;
                return true;
            }
            return false;
        }

        private string ReadIdentifier()
        {
            if (!(this.pos < this.end && IsIdentifierStart(this.source[this.pos])))
            {
                return null;
            }
            int start = this.pos;
            while (this.pos < this.end && IsIdentifierPart(this.source[this.pos]))
            {
                this.pos++;
            }
            return this.source.Substring(start, this.pos - start);
        }

        private void SkipSpace()
        {
            while (this.pos < this.end && char.IsWhiteSpace(this.source[this.pos]))
            {
                this.pos++;
            }
        }

        private void Expect(char c)
        {
            if (this.pos < this.end && this.source[this.pos] == c)
            {
                this.pos++;
                return;
            }
            throw this.Error(this.pos, "'" + c + "' expected" + (this.pos < this.end ? " but found '" + this.source[this.pos] + "'" : " but the text ended"));
        }

        private static bool IsLetter(char c)
        {
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
        }

        private static bool IsIdentifierStart(char c)
        {
            return IsLetter(c) || c == '_';
        }

        private static bool IsIdentifierPart(char c)
        {
            return IsIdentifierStart(c) || (c >= '0' && c <= '9');
        }

        #endregion

        #region line ends, nesting

        /// <summary>
        /// A line holding only directives, comments and blanks renders nothing: its blanks and its line end go.
        /// </summary>
        private static List<Segment> Gobble(List<Segment> segments)
        {
            List<Segment> items = new List<Segment>();
            foreach (Segment segment in segments)
            {
                if (segment.Kind != SegmentKind.Text)
                {
                    items.Add(segment);
                    continue;
                }
                string text = segment.Text;
                int from = 0;
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] != '\n')
                    {
                        continue;
                    }
                    int lineEnd = i > from && text[i - 1] == '\r' ? i - 1 : i;
                    if (lineEnd > from)
                    {
                        items.Add(new Segment { Kind = SegmentKind.Text, Text = text.Substring(from, lineEnd - from) });
                    }
                    items.Add(new Segment { Kind = SegmentKind.Newline, Text = text.Substring(lineEnd, i + 1 - lineEnd) });
                    from = i + 1;
                }
                if (from < text.Length)
                {
                    items.Add(new Segment { Kind = SegmentKind.Text, Text = text.Substring(from) });
                }
            }
            List<Segment> result = new List<Segment>();
            List<Segment> line = new List<Segment>();
            foreach (Segment item in items)
            {
                if (item.Kind == SegmentKind.Newline)
                {
                    EndLine(line, item, result);
                    line.Clear();
                }
                else
                {
                    line.Add(item);
                }
            }
            EndLine(line, null, result);
            return result;
        }

        private static void EndLine(List<Segment> line, Segment newline, List<Segment> result)
        {
            bool onlyDirectives = true;
            int directives = 0;
            foreach (Segment segment in line)
            {
                if (segment.Kind == SegmentKind.Text)
                {
                    onlyDirectives &= string.IsNullOrWhiteSpace(segment.Text);
                }
                else if (segment.Kind == SegmentKind.Reference)
                {
                    onlyDirectives = false;
                }
                else
                {
                    directives++;
                }
            }
            if (onlyDirectives && directives > 0)
            {
                foreach (Segment segment in line)
                {
                    if (segment.Kind != SegmentKind.Text)
                    {
                        result.Add(segment);
                    }
                }
                return;
            }
            result.AddRange(line);
            if (newline != null)
            {
                result.Add(new Segment { Kind = SegmentKind.Text, Text = newline.Text });
            }
        }

        private sealed class OpenBlock
        {
            public Segment Start;
            public Block Outer;
            public IfNode If;
            public bool SawElse;
            public Macro Macro;
        }

        private Block Build(List<Segment> segments, Dictionary<string, Macro> macros)
        {
            Block root = new Block();
            Block current = root;
            Stack<OpenBlock> open = new Stack<OpenBlock>();
            StringBuilder text = new StringBuilder();
            foreach (Segment segment in segments)
            {
                if (segment.Kind == SegmentKind.Text)
                {
                    text.Append(segment.Text);
                    continue;
                }
                if (text.Length > 0)
                {
                    current.Nodes.Add(new TextNode(text.ToString()));
                    text.Length = 0;
                }
                switch (segment.Kind)
                {
                    case SegmentKind.Comment:
                        break;
                    case SegmentKind.If:
                        IfNode ifNode = new IfNode();
                        Block then = new Block();
                        ifNode.Branches.Add(new KeyValuePair<Expr, Block>(segment.Expr, then));
                        current.Nodes.Add(ifNode);
                        open.Push(new OpenBlock { Start = segment, Outer = current, If = ifNode });
                        current = then;
                        break;
                    case SegmentKind.ElseIf:
                    case SegmentKind.Else:
                        if (open.Count == 0 || open.Peek().If == null || open.Peek().SawElse)
                        {
                            throw this.Error(segment, (segment.Kind == SegmentKind.Else ? "#else" : "#elseif") + " without #if");
                        }
                        OpenBlock block = open.Peek();
                        current = new Block();
                        if (segment.Kind == SegmentKind.Else)
                        {
                            block.SawElse = true;
                            block.If.Else = current;
                        }
                        else
                        {
                            block.If.Branches.Add(new KeyValuePair<Expr, Block>(segment.Expr, current));
                        }
                        break;
                    case SegmentKind.Foreach:
                        ForeachNode foreachNode = new ForeachNode(segment.Name, segment.Expr);
                        current.Nodes.Add(foreachNode);
                        open.Push(new OpenBlock { Start = segment, Outer = current });
                        current = foreachNode.Body;
                        break;
                    case SegmentKind.Macro:
                        Macro macro = new Macro { Name = segment.Name, Parameters = segment.Parameters, Body = new Block() };
                        open.Push(new OpenBlock { Start = segment, Outer = current, Macro = macro });
                        current = macro.Body;
                        break;
                    case SegmentKind.End:
                        if (open.Count == 0)
                        {
                            throw this.Error(segment, "#end without #if, #foreach or #macro");
                        }
                        OpenBlock closed = open.Pop();
                        if (closed.Macro != null)
                        {
                            macros[closed.Macro.Name] = closed.Macro;
                        }
                        current = closed.Outer;
                        break;
                    default:
                        current.Nodes.Add(segment.Node);
                        break;
                }
            }
            if (text.Length > 0)
            {
                current.Nodes.Add(new TextNode(text.ToString()));
            }
            if (open.Count > 0)
            {
                Segment start = open.Peek().Start;
                throw this.Error(start, "#" + start.Kind.ToString().ToLowerInvariant() + " is not closed by #end");
            }
            return root;
        }

        #endregion

        #region errors

        private void LineColumn(int at, out int line, out int column)
        {
            int index = this.lineStarts.BinarySearch(at);
            if (index < 0)
            {
                index = ~index - 1;
            }
            line = index + 1;
            column = at - this.lineStarts[index] + 1;
        }

        private ParseErrorException Error(int at, string message)
        {
            int line, column;
            this.LineColumn(at, out line, out column);
            return new ParseErrorException(message, this.templateName, line, column);
        }

        private ParseErrorException Error(Segment segment, string message)
        {
            return new ParseErrorException(message, this.templateName, segment.Line, segment.Column);
        }

        #endregion
    }
}
