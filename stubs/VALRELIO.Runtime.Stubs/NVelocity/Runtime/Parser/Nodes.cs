// Stand-in for the third-party NVelocity template engine, which no registry serves.
// The parsed form of a template: blocks of nodes that render themselves, and expressions that evaluate themselves.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NVelocity.Exception;

namespace NVelocity.Runtime.Parser
{
    internal abstract class Node
    {
        public abstract void Render(RenderState state, TextWriter writer);
    }

    internal sealed class Block : Node
    {
        public readonly List<Node> Nodes = new List<Node>();

        public override void Render(RenderState state, TextWriter writer)
        {
            foreach (Node node in this.Nodes)
            {
                node.Render(state, writer);
            }
        }
    }

    internal sealed class TextNode : Node
    {
        public readonly string Text;

        public TextNode(string text)
        {
            this.Text = text;
        }

        public override void Render(RenderState state, TextWriter writer)
        {
            writer.Write(this.Text);
        }
    }

    /// <summary>$ref in text: its value, or its own text when it has none ($!ref: nothing).</summary>
    internal sealed class ReferenceNode : Node
    {
        public readonly ReferenceExpr Reference;

        public ReferenceNode(ReferenceExpr reference)
        {
            this.Reference = reference;
        }

        public override void Render(RenderState state, TextWriter writer)
        {
            object value = this.Reference.Evaluate(state);
            string text = value == null ? null : Operators.ToText(value);
            if (text == null)
            {
                if (!this.Reference.Silent)
                {
                    writer.Write(this.Reference.Literal);
                }
                return;
            }
            writer.Write(text);
        }
    }

    internal sealed class SetNode : Node
    {
        public readonly ReferenceExpr Target;
        public readonly Expr Value;

        public SetNode(ReferenceExpr target, Expr value)
        {
            this.Target = target;
            this.Value = value;
        }

        public override void Render(RenderState state, TextWriter writer)
        {
            object value = this.Value.Evaluate(state);
            this.Target.Assign(state, value);
        }
    }

    internal sealed class IfNode : Node
    {
        public readonly List<KeyValuePair<Expr, Block>> Branches = new List<KeyValuePair<Expr, Block>>();
        public Block Else;

        public override void Render(RenderState state, TextWriter writer)
        {
            foreach (KeyValuePair<Expr, Block> branch in this.Branches)
            {
                if (Operators.IsTrue(branch.Key.Evaluate(state)))
                {
                    branch.Value.Render(state, writer);
                    return;
                }
            }
            if (this.Else != null)
            {
                this.Else.Render(state, writer);
            }
        }
    }

    internal sealed class ForeachNode : Node
    {
        public readonly string Variable;
        public readonly Expr Items;
        public readonly Block Body = new Block();

        public ForeachNode(string variable, Expr items)
        {
            this.Variable = variable;
            this.Items = items;
        }

        public override void Render(RenderState state, TextWriter writer)
        {
            object items = this.Items.Evaluate(state);
            IEnumerator enumerator = null;
            if (items is IEnumerator)
            {
                enumerator = (IEnumerator)items;
            }
            else if (items is IEnumerable && !(items is string))
            {
                enumerator = ((IEnumerable)items).GetEnumerator();
            }
            if (enumerator == null)
            {
                return;
            }
            string counterName = state.Engine.CounterName;
            string hasNextName = state.Engine.HasNextName;
            object oldItem = state.Get(this.Variable);
            object oldCounter = state.Get(counterName);
            object oldHasNext = state.Get(hasNextName);
            object oldInfo = state.Get(ForeachInfo.Name);
            ForeachInfo info = new ForeachInfo(oldInfo as ForeachInfo);
            try
            {
                bool hasCurrent = enumerator.MoveNext();
                int count = state.Engine.CounterInitialValue;
                while (hasCurrent)
                {
                    object current = enumerator.Current;
                    hasCurrent = enumerator.MoveNext();
                    state.Set(this.Variable, current);
                    state.Set(counterName, count);
                    state.Set(hasNextName, hasCurrent);
                    info.Next(hasCurrent);
                    state.Set(ForeachInfo.Name, info);
                    try
                    {
                        this.Body.Render(state, writer);
                    }
                    catch (BreakException)
                    {
                        break;
                    }
                    count++;
                }
            }
            finally
            {
                System.IDisposable disposable = enumerator as System.IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                state.Set(this.Variable, oldItem);
                state.Set(counterName, oldCounter);
                state.Set(hasNextName, oldHasNext);
                state.Set(ForeachInfo.Name, oldInfo);
            }
        }
    }

    /// <summary>$foreach inside #foreach: Count (1-based), Index (0-based), HasNext, First, Last, Parent.</summary>
    internal sealed class ForeachInfo
    {
        public const string Name = "foreach";

        public ForeachInfo(ForeachInfo parent)
        {
            this.Parent = parent;
        }

        public ForeachInfo Parent { get; private set; }

        public int Index { get; private set; } = -1;

        public int Count
        {
            get { return this.Index + 1; }
        }

        public bool HasNext { get; private set; }

        public bool First
        {
            get { return this.Index == 0; }
        }

        public bool Last
        {
            get { return !this.HasNext; }
        }

        internal void Next(bool hasNext)
        {
            this.Index++;
            this.HasNext = hasNext;
        }
    }

    internal sealed class Macro
    {
        public string Name;
        public List<string> Parameters;
        public Block Body;
        public Template Owner;
    }

    internal sealed class MacroCallNode : Node
    {
        public readonly string Name;
        public readonly List<Expr> Arguments;
        public readonly string Literal;
        public readonly string TemplateName;
        public readonly int Line;
        public readonly int Column;

        public MacroCallNode(string name, List<Expr> arguments, string literal, string templateName, int line, int column)
        {
            this.Name = name;
            this.Arguments = arguments;
            this.Literal = literal;
            this.TemplateName = templateName;
            this.Line = line;
            this.Column = column;
        }

        public override void Render(RenderState state, TextWriter writer)
        {
            Macro macro = state.FindMacro(this.Name);
            if (macro == null)
            {
                // not a macro: the text stays as it is, like any unknown #word
                writer.Write(this.Literal);
                return;
            }
            if (state.MacroDepth >= state.Engine.MacroMaxDepth)
            {
                throw new VelocityException("Macro #" + this.Name + " nests deeper than velocimacro.max.depth ("
                    + state.Engine.MacroMaxDepth + ") (" + this.TemplateName + ", line " + this.Line + ", column " + this.Column + ")");
            }
            Dictionary<string, object> frame = new Dictionary<string, object>();
            for (int i = 0; i < macro.Parameters.Count; i++)
            {
                // Each argument is evaluated once, here, and only its value goes into the frame; a
                // parameter with no matching argument gets null. Velocity passes macro arguments
                // by name instead and evaluates the argument expression again at each use in the
                // body. So a method call given as an argument runs once in this stub, but once per
                // use in Velocity.
                frame[macro.Parameters[i]] = i < this.Arguments.Count ? this.Arguments[i].Evaluate(state) : null;
            }
            state.PushMacro(frame, macro.Owner);
            try
            {
                macro.Body.Render(state, writer);
            }
            catch (BreakException)
            {
            }
            finally
            {
                state.PopMacro();
            }
        }
    }

    internal sealed class ParseNode : Node
    {
        public readonly Expr Argument;
        public readonly string TemplateName;
        public readonly int Line;
        public readonly int Column;

        public ParseNode(Expr argument, string templateName, int line, int column)
        {
            this.Argument = argument;
            this.TemplateName = templateName;
            this.Line = line;
            this.Column = column;
        }

        public override void Render(RenderState state, TextWriter writer)
        {
            object name = this.Argument.Evaluate(state);
            if (name == null)
            {
                throw new ResourceNotFoundException("#parse has no template name (" + this.TemplateName + ", line " + this.Line + ", column " + this.Column + ")");
            }
            if (state.ParseDepth >= state.Engine.ParseMaxDepth)
            {
                throw new VelocityException("#parse nests deeper than directive.parse.max.depth (" + state.Engine.ParseMaxDepth
                    + ") (" + this.TemplateName + ", line " + this.Line + ", column " + this.Column + ")");
            }
            Template template = state.Engine.GetTemplate(Operators.ToText(name));
            state.PushTemplate(template);
            try
            {
                template.Root.Render(state, writer);
            }
            finally
            {
                state.PopTemplate();
            }
        }
    }

    internal sealed class IncludeNode : Node
    {
        public readonly List<Expr> Arguments;

        public IncludeNode(List<Expr> arguments)
        {
            this.Arguments = arguments;
        }

        public override void Render(RenderState state, TextWriter writer)
        {
            foreach (Expr argument in this.Arguments)
            {
                object name = argument.Evaluate(state);
                if (name != null)
                {
                    writer.Write(state.Engine.GetResourceText(Operators.ToText(name), null));
                }
            }
        }
    }

    internal sealed class StopNode : Node
    {
        public override void Render(RenderState state, TextWriter writer)
        {
            throw new StopException();
        }
    }

    internal sealed class BreakNode : Node
    {
        public override void Render(RenderState state, TextWriter writer)
        {
            throw new BreakException();
        }
    }

    /// <summary>#stop: ends the whole merge.</summary>
    internal sealed class StopException : System.Exception
    {
    }

    /// <summary>#break: leaves the innermost #foreach (or macro, or the template).</summary>
    internal sealed class BreakException : System.Exception
    {
    }

    internal abstract class Expr
    {
        public abstract object Evaluate(RenderState state);
    }

    internal sealed class LiteralExpr : Expr
    {
        public readonly object Value;

        public LiteralExpr(object value)
        {
            this.Value = value;
        }

        public override object Evaluate(RenderState state)
        {
            return this.Value;
        }
    }

    /// <summary>"... $ref ..." : the string with its references and directives rendered.</summary>
    internal sealed class InterpolatedExpr : Expr
    {
        public readonly Block Body;

        public InterpolatedExpr(Block body)
        {
            this.Body = body;
        }

        public override object Evaluate(RenderState state)
        {
            StringWriter writer = new StringWriter(new StringBuilder());
            this.Body.Render(state, writer);
            return writer.ToString();
        }
    }

    internal sealed class ListExpr : Expr
    {
        public readonly List<Expr> Items;

        public ListExpr(List<Expr> items)
        {
            this.Items = items;
        }

        public override object Evaluate(RenderState state)
        {
            List<object> list = new List<object>(this.Items.Count);
            foreach (Expr item in this.Items)
            {
                list.Add(item.Evaluate(state));
            }
            return list;
        }
    }

    internal sealed class RangeExpr : Expr
    {
        public readonly Expr From;
        public readonly Expr To;

        public RangeExpr(Expr from, Expr to)
        {
            this.From = from;
            this.To = to;
        }

        public override object Evaluate(RenderState state)
        {
            object from = this.From.Evaluate(state);
            object to = this.To.Evaluate(state);
            long start, end;
            if (!Operators.TryGetInteger(from, out start) || !Operators.TryGetInteger(to, out end))
            {
                return null;
            }
            List<object> list = new List<object>();
            int step = start <= end ? 1 : -1;
            for (long i = start; ; i += step)
            {
                list.Add(Operators.Narrow(i));
                if (i == end)
                {
                    break;
                }
            }
            return list;
        }
    }

    internal sealed class MapExpr : Expr
    {
        public readonly List<KeyValuePair<Expr, Expr>> Entries;

        public MapExpr(List<KeyValuePair<Expr, Expr>> entries)
        {
            this.Entries = entries;
        }

        public override object Evaluate(RenderState state)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            foreach (KeyValuePair<Expr, Expr> entry in this.Entries)
            {
                object key = entry.Key.Evaluate(state);
                if (key != null)
                {
                    map[key] = entry.Value.Evaluate(state);
                }
            }
            return map;
        }
    }

    internal sealed class UnaryExpr : Expr
    {
        public readonly string Operator;
        public readonly Expr Operand;

        public UnaryExpr(string op, Expr operand)
        {
            this.Operator = op;
            this.Operand = operand;
        }

        public override object Evaluate(RenderState state)
        {
            object value = this.Operand.Evaluate(state);
            if (this.Operator == "!")
            {
                return !Operators.IsTrue(value);
            }
            return Operators.Arithmetic("-", 0, value);
        }
    }

    internal sealed class BinaryExpr : Expr
    {
        public readonly string Operator;
        public readonly Expr Left;
        public readonly Expr Right;

        public BinaryExpr(string op, Expr left, Expr right)
        {
            this.Operator = op;
            this.Left = left;
            this.Right = right;
        }

        public override object Evaluate(RenderState state)
        {
            switch (this.Operator)
            {
                case "&&":
                    return Operators.IsTrue(this.Left.Evaluate(state)) && Operators.IsTrue(this.Right.Evaluate(state));
                case "||":
                    return Operators.IsTrue(this.Left.Evaluate(state)) || Operators.IsTrue(this.Right.Evaluate(state));
            }
            object left = this.Left.Evaluate(state);
            object right = this.Right.Evaluate(state);
            switch (this.Operator)
            {
                case "==":
                    return Operators.AreEqual(left, right);
                case "!=":
                    return !Operators.AreEqual(left, right);
                case "<":
                case ">":
                case "<=":
                case ">=":
                    int? order = Operators.Compare(left, right);
                    if (order == null)
                    {
                        return false;
                    }
                    switch (this.Operator)
                    {
                        case "<": return order < 0;
                        case ">": return order > 0;
                        case "<=": return order <= 0;
                        default: return order >= 0;
                    }
                default:
                    return Operators.Arithmetic(this.Operator, left, right);
            }
        }
    }
}
