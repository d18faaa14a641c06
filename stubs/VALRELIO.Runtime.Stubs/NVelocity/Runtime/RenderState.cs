// Stand-in for the third-party NVelocity template engine, which no registry serves.
// The state of one merge: the context, the argument scopes of the macros being expanded, the templates being rendered.
using System.Collections.Generic;
using NVelocity.App;
using NVelocity.Context;
using NVelocity.Runtime.Parser;

namespace NVelocity.Runtime
{
    internal sealed class RenderState
    {
        private readonly List<Dictionary<string, object>> frames = new List<Dictionary<string, object>>();
        private readonly List<Template> templates = new List<Template>();

        public RenderState(VelocityEngine engine, IContext context, Template template)
        {
            this.Engine = engine;
            this.Context = context;
            this.templates.Add(template);
        }

        public VelocityEngine Engine { get; private set; }

        public IContext Context { get; private set; }

        public int MacroDepth
        {
            get { return this.frames.Count; }
        }

        public int ParseDepth { get; private set; }

        /// <summary>The value of $name: a macro argument in scope, else the context's.</summary>
        public object Get(string name)
        {
            for (int i = this.frames.Count - 1; i >= 0; i--)
            {
                object value;
                if (this.frames[i].TryGetValue(name, out value))
                {
                    return value;
                }
            }
            return this.Context.Get(name);
        }

        /// <summary>Sets a macro argument in scope of that name, else the context's value (null removes it).</summary>
        public void Set(string name, object value)
        {
            for (int i = this.frames.Count - 1; i >= 0; i--)
            {
                if (this.frames[i].ContainsKey(name))
                {
                    this.frames[i][name] = value;
                    return;
                }
            }
            if (value == null)
            {
                this.Context.Remove(name);
            }
            else
            {
                this.Context.Put(name, value);
            }
        }

        public void PushMacro(Dictionary<string, object> arguments, Template owner)
        {
            this.frames.Add(arguments);
            this.templates.Add(owner);
        }

        public void PopMacro()
        {
            this.frames.RemoveAt(this.frames.Count - 1);
            this.templates.RemoveAt(this.templates.Count - 1);
        }

        public void PushTemplate(Template template)
        {
            this.templates.Add(template);
            this.ParseDepth++;
        }

        public void PopTemplate()
        {
            this.templates.RemoveAt(this.templates.Count - 1);
            this.ParseDepth--;
        }

        /// <summary>A macro defined in the templates being rendered (innermost first), else a library macro.</summary>
        public Macro FindMacro(string name)
        {
            for (int i = this.templates.Count - 1; i >= 0; i--)
            {
                Template template = this.templates[i];
                Macro macro;
                if (template != null && template.Macros.TryGetValue(name, out macro))
                {
                    return macro;
                }
            }
            return this.Engine.FindLibraryMacro(name);
        }
    }
}
