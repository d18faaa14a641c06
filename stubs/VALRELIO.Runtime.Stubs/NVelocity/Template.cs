// Stand-in for the third-party NVelocity template engine, which no registry serves.
using System;
using System.Collections.Generic;
using System.IO;
using NVelocity.App;
using NVelocity.Context;
using NVelocity.Runtime;
using NVelocity.Runtime.Parser;

namespace NVelocity
{
    /// <summary>
    /// A parsed template, got from VelocityEngine.GetTemplate (or Velocity.GetTemplate).
    /// </summary>
    public class Template : global::NVelocity.Runtime.Resource.Resource
    {
        private readonly VelocityEngine engine;

        internal Template(VelocityEngine engine, string name, string encoding, ParsedTemplate parsed)
        {
            this.engine = engine;
            this.Name = name;
            this.Encoding = encoding;
            this.Root = parsed.Root;
            this.Macros = parsed.Macros;
            foreach (Macro macro in this.Macros.Values)
            {
                macro.Owner = this;
            }
        }

        internal Block Root { get; private set; }

        /// <summary>The macros defined in this template (#macro), by name.</summary>
        internal Dictionary<string, Macro> Macros { get; private set; }

        /// <summary>
        /// Renders the template with the values of the context into the writer. #set changes the context.
        /// Throws MethodInvocationException when a member called from the template throws, and what #parse throws.
        /// </summary>
        public void Merge(IContext context, TextWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            RenderState state = new RenderState(this.engine, context ?? new VelocityContext(), this);
            try
            {
                this.Root.Render(state, writer);
            }
            catch (StopException)
            {
            }
            catch (BreakException)
            {
            }
        }
    }
}
