// Stand-in for the third-party NVelocity template engine, which no registry serves.
// A reference: $name followed by .Property, .Method(args) and [index] parts.
using System.Collections.Generic;
using NVelocity.Exception;

namespace NVelocity.Runtime.Parser
{
    internal abstract class ReferencePart
    {
        public string Name;
    }

    internal sealed class PropertyPart : ReferencePart
    {
    }

    internal sealed class MethodPart : ReferencePart
    {
        public List<Expr> Arguments;
    }

    internal sealed class IndexPart : ReferencePart
    {
        public Expr Index;
    }

    internal sealed class ReferenceExpr : Expr
    {
        public string Root;
        public readonly List<ReferencePart> Parts = new List<ReferencePart>();
        public bool Silent;

        /// <summary>The reference as written, rendered when it has no value.</summary>
        public string Literal;
        public string TemplateName;
        public int Line;
        public int Column;

        public override object Evaluate(RenderState state)
        {
            return this.Walk(state, this.Parts.Count);
        }

        /// <summary>#set($a = v) sets the variable; #set($a.b.C = v) sets the property (or key) C of $a.b.</summary>
        public void Assign(RenderState state, object value)
        {
            if (this.Parts.Count == 0)
            {
                state.Set(this.Root, value);
                return;
            }
            object target = this.Walk(state, this.Parts.Count - 1);
            if (target == null)
            {
                return;
            }
            ReferencePart last = this.Parts[this.Parts.Count - 1];
            try
            {
                if (last is IndexPart)
                {
                    object index = ((IndexPart)last).Index.Evaluate(state);
                    Introspector.TrySetIndex(target, index, value);
                }
                else if (last is PropertyPart)
                {
                    Introspector.TrySetMember(target, last.Name, value);
                }
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                throw this.Failure(last.Name, e.InnerException ?? e);
            }
        }

        private object Walk(RenderState state, int count)
        {
            object current = state.Get(this.Root);
            for (int i = 0; i < count && current != null; i++)
            {
                ReferencePart part = this.Parts[i];
                object next;
                bool found;
                try
                {
                    if (part is PropertyPart)
                    {
                        found = Introspector.TryGetMember(current, part.Name, out next);
                    }
                    else if (part is MethodPart)
                    {
                        List<Expr> arguments = ((MethodPart)part).Arguments;
                        object[] values = new object[arguments.Count];
                        for (int j = 0; j < values.Length; j++)
                        {
                            values[j] = arguments[j].Evaluate(state);
                        }
                        found = Introspector.TryInvoke(current, part.Name, values, out next);
                    }
                    else
                    {
                        object index = ((IndexPart)part).Index.Evaluate(state);
                        found = Introspector.TryGetIndex(current, index, out next);
                    }
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    throw this.Failure(part.Name, e.InnerException ?? e);
                }
                current = found ? next : null;
            }
            return current;
        }

        private MethodInvocationException Failure(string member, System.Exception cause)
        {
            return new MethodInvocationException("Invocation of '" + member + "' in " + this.Literal + " threw " + cause.GetType().FullName
                + ": " + cause.Message, cause, this.TemplateName, this.Line, this.Column);
        }
    }
}
