/*
 * Supplies the values a code template needs to emit a service interface, an abstract service class
 * and a concrete service class for one metadata root. These values are type and namespace names
 * derived from the root's name, a sorted using list, XML doc comment text, parameter lists and
 * method bodies that publish events. The constructor captures the root and its operation list
 * once, and GetUsing, GetRemark, GetArgsWithType and GetEvent then walk those operations.
 * GetArgsWithType and GetEvent pass each type through GetDataTypeName, so entity-key types become
 * KeyCriteria. Virtual name properties let subclasses change base types and modifiers.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Text;	
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Service;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Model.Event;


namespace VALRELIO.Runtime.Metadata.CodeGen.CodeHelpers
{
    public abstract class AbstractServiceHelper : GeneratorHelper
    {
        private IRootMetadataObject _root;
        private MetadataList<IOperationInfo> _operations;
        /// <summary>
        /// Fixed at construction from the root's runtime type; it decides whether the using list
        /// gains the root's Entities namespace and which remark style GetServiceRemark uses.
        /// </summary>
        private Boolean _isEntity;

        /// <summary>
        /// Maps the full-name constants added in the constructor to service type names; subclasses
        /// read it through Dict.
        /// </summary>
        protected IDictionary<string, string> _dict;

        public AbstractServiceHelper(IRootMetadataObject root)
            : base()
        {
            _root = root;
            _isEntity = root is IEntityInfo;
            // The root must implement IServiceDescriptor; otherwise the as-cast yields null and
            // reading Operations throws NullReferenceException here.
            _operations = (root as IServiceDescriptor).Operations;
            this._dict = new Dictionary<string, string>();
            // Dictionary.Add throws on a repeated key, so these four constants must hold distinct
            // values.
            _dict.Add(VALRELIO_ENTITY_ENTITY_FULLNAME, "VALRELIOEntityService");
            _dict.Add(BASE_ENTITY_FULLNAME, "BaseEntityService");
            _dict.Add(SORT_ENTITY_FULLNAME, "VALRELIO.Runtime.Biz.Service.Sort.SortService");
            _dict.Add(BASETREE_FULLNAME, "VALRELIO.Runtime.Biz.Service.Tree.TreeService");
           
        }
        protected IDictionary<String, String> Dict
        {
            get
            {
                return this._dict;
            }
        }
        public IRootMetadataObject Root
        {
            get
            {
                return _root;
            }
        }
        public MetadataList<IOperationInfo> Operations
        {
            get
            {
                return _operations;
            }
        }

        /// <summary>
        /// using...
        /// </summary>
        public virtual SortedSet<string> GetUsing()
        {
            // NamespaceCompare puts System namespaces first, and the set drops duplicates when
            // several operations share a type's namespace.
            SortedSet<string> result = new SortedSet<string>(new NamespaceCompare());
            AddUsing(result);
            if (_isEntity)
            {
                result.Add(_root.Namespace + ".Entities");
            }

            foreach (IOperationInfo operation in _operations)
            {
                // Return types that are null are skipped by Inner_AddUsing, so void-like
                // operations add nothing.
                Inner_AddUsing(result,operation.ReturnType);

                foreach (ArgumentInfo argument in operation.Arguments)
                {
                    Inner_AddUsing(result, argument.DataType);
                }
            }
            return result;

        }

        private void AddUsing(SortedSet<string> result)
        {
            result.Add("System");
            result.Add("System.Collections.Generic");
            result.Add("System.Linq");
            result.Add("VALRELIO.Runtime.Biz.Event.Engine");
            result.Add("VALRELIO.Runtime.Biz.Query");
            result.Add("VALRELIO.Runtime.Biz.Service");
            result.Add("VALRELIO.Runtime.Core.Loaders");
            result.Add("VALRELIO.Runtime.DataObject");
            result.Add("VALRELIO.Runtime.Metadata.Common");

            result.Add("VALRELIO.Runtime.Metadata.Model.Event");
        }

        private void Inner_AddUsing(SortedSet<string> result ,DataType type)
        {
            if (type == null)
            {
                return;
            }
            // Only enum, entity, query and POCO types need an import; any other basic type falls
            // through without adding a namespace.
            switch (type.BasicType)
            {
                case BasicDataType.VALRELIOEnum:
                case BasicDataType.Entity:
                case BasicDataType.Query:
                case BasicDataType.Poco:
                    string fullName = type.FullTypeName;
                    int lastIndex = fullName.LastIndexOf(".");
                    // A name with no dot, or whose only dot comes first, gives lastIndex of -1 or
                    // 0 and adds nothing.
                    if (lastIndex > 0)
                    {
                        // For example, "Demo.Sales.Order" yields "Demo.Sales.Entities", while a
                        // name under VALRELIO.Runtime.Metadata keeps its own namespace with no
                        // suffix.
                        string importNamespace = fullName.Substring(0, lastIndex) + (fullName.StartsWith("VALRELIO.Runtime.Metadata")? "" : ".Entities");
                        result.Add(importNamespace);
                    }
                    break;
            }
        }

        /// <summary>
        /// namespace ...
        /// </summary>
        public string NameSpace
        {
            get
            {
                    // For a root namespace "Demo.Sales", generated services go in
                    // "Demo.Sales.Services".
                    return _root.Namespace + ".Services";
            }
        }


        /// <summary>
        /// ClassName...
        /// </summary>
        public string Name
        {
            get
            {
                    return _root.Name;
            }
        }

        public string Version
        {
            get
            {
                return _root.SysVersion;
            }
        }

        public string MetadataName
        {
            get
            {
                return _root.FullName;
            }
        }

        /// <summary>
        /// InterfaceName...
        /// </summary>
        public string InterfaceName
        {
            get
            {
                    // With Name "Order" this gives "IOrderService", and ClassName and AbstractName
                    // give "OrderService" and "AbstractOrderService".
                    return "I" + Name + "Service";
            }
        }

        /// <summary>
        /// ClassName...
        /// </summary>
        public virtual string ClassName
        {
            get
            {
                    return Name + "Service";
            }
        }

        /// <summary>
        /// AbstractServiceName...
        /// </summary>
        public virtual string AbstractName
        {
            get
            {
                    return "Abstract" + Name + "Service";
            }
        }

        public virtual string AbstractSuper
        {
            get
            {
                // These empty defaults emit no base list or modifier text; subclasses such as
                // FacadeServiceHelper override the ones they need.
                return "";
            }
        }
        public  virtual string InterfaceSuper
        {
            get
            {
                return "";
            }
        }
        public virtual string AbstractStr
        {
            get
            {
                return "";
            }
        }




        /// <summary>
        /// ClassParentName(面向实体服务类继承的父类)...
        /// </summary>
        public virtual string ClassSuper
        {
            get
            {
                // By default this matches AbstractName, so the concrete class derives from the
                // generated abstract class; it stays separately overridable.
                return "Abstract" + Name + "Service";
            }
        }


        public virtual string NewStr
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// GetServiceRemark...
        /// </summary>
        public string GetServiceRemark()
        {
            string remark = String.Empty;
            if (_isEntity)
            {

                // Entity roots use their description, falling back to the alias when the
                // description is empty.
                string DescriptionStr = _root.Description.ToString();
                if (String.IsNullOrEmpty(DescriptionStr))
                {
                    DescriptionStr = _root.Alias.ToString();
                }
                StringBuilder result = new StringBuilder(4000);
                StringBuilder returnInfo = new StringBuilder();
                // Class-level remarks use a tab indent, while operation remarks in GetRemark use
                // eight spaces.
                RenderRemarkLine(result, "<summary>", true, "	");
                RenderMultiRemark(DescriptionStr + " service", result, "	");
                RenderRemarkLine(result, "</summary>", false, "	");
                return result.ToString();
            }
            else
            {
                // Non-entity roots get their remark from the base helper's GetRemark overload for
                // root objects.
                remark = GetRemark(_root,"	");
            }
            return remark;
        }


        /// <summary>
        /// GetServiceRemark...
        /// </summary>
        public string GetRemark(IOperationInfo operation)
        {
            StringBuilder result = new StringBuilder(4000);
            StringBuilder returnInfo = new StringBuilder();
            RenderRemarkLine(result, "<summary>", true, "        ");
            RenderMultiRemark(operation.Description.ToString(), result, "        ");
            RenderRemarkLine(result, "</summary>", true, "        ");
            foreach (IArgumentInfo argument in operation.Arguments)
            {
                string description = argument.Description.ToString();
                // A multi-line description cannot sit inside one inline param tag, so the opening
                // and closing tags go on their own lines around the rendered text.
                if (description.Contains(System.Environment.NewLine))
                {
                    RenderRemarkLine(result, string.Format("<param name=\"{0}\">", argument.Name), true, "        ");
                    RenderMultiRemark(description, result, "        ");
                    RenderRemarkLine(result, "</param>", true, "        ");
                }
                else
                {
                    RenderRemarkLine(result, string.Format("<param name=\"{0}\">{1}</param>", argument.Name, description), true, "        ");
                }
            }
            // An empty returns tag is always emitted, even for operations with no return value.
            RenderRemarkLine(result, "<returns></returns>", false, "        ");
            return result.ToString();
        }

        /// <summary>
        /// operation.Arguments...
        /// </summary>
        /// <param name="operation"></param>
        public string GetArgsWithType(IOperationInfo operation)
        {
            StringBuilder args = new StringBuilder(1000);

            foreach (IArgumentInfo argument in operation.Arguments)
            {
                string typeName = GetDataTypeName(argument.DataType);
                string argumetnName = argument.Name;
                args.Append(typeName).Append(" ").Append(argumetnName).Append(", ");
            }
            string result = args.ToString();

            // With arguments (int a, string b) the builder holds "int a, string b, "; cutting at
            // the last comma leaves "int a, string b". No arguments gives "".
            return result.Length <= 0 ? "" : result.Substring(0, result.LastIndexOf(","));
        }

        /// <summary>
        /// after_insert.Message...
        /// </summary>
        /// <param name="operation"></param>
        public string GetEvent(IOperationInfo operation)
        {
            IList<IEventInfo> beforeList = new List<IEventInfo>();
            IList<IEventInfo> afterList = new List<IEventInfo>();
            MetadataList<IOperationEventInfo> events = operation.OperationEvents;

            // An event with trigger type Both goes into both lists, so it is published before and
            // after the call; other trigger types are not published.
            foreach (IOperationEventInfo operationEvent in events)
            {
                 var eventInfo = operationEvent.Event;
                 switch (eventInfo.TriggerType)
                { 
                    case EventTriggerType.Before:
                        beforeList.Add(eventInfo);
                        break;
                    case EventTriggerType.After:
                        afterList.Add(eventInfo);
                        break;
                    case EventTriggerType.Both:
                        beforeList.Add(eventInfo);
                        afterList.Add(eventInfo);
                        break;
                    default:
                        break;
                }
            }

            string space = "            ";

            // The variable is declared once as null, so each event block below can reassign it
            // rather than redeclare it.
            string argsDict = "IDictionary<string, object> argsDictionary = null;";

            StringBuilder args = new StringBuilder(4000);

            // Argument names are joined with commas to forward the generated method's parameters
            // unchanged to the inner call.
            foreach (IArgumentInfo argument in operation.Arguments)
            {
                if (args.Length > 0)
                {
                    args.Append(",");
                }
                args.Append(argument.Name);
            }

            StringBuilder eventSb = new StringBuilder(4000);
            if (beforeList.Count > 0 || afterList.Count > 0)
            {
                eventSb.Append(space);
                eventSb.AppendLine(argsDict);
                
            }
            foreach (IEventInfo eventInfo in beforeList)
            {
                GetEventDictionary(eventInfo, operation, eventSb, space);
                eventSb.Append(space);
                eventSb.AppendLine("EventEngine.Publish(this, \"" + eventInfo.Name + "\", \"" + operation.Name + "\", this.GetMetadataName(), EventType.Before, argsDictionary);");
            }

            string returnDataType = GetDataTypeName(operation.ReturnType);

            // A non-void operation keeps its result in returnTempObject so the after events can
            // run before it is returned.
            if (!returnDataType.Equals("void"))
            {
                eventSb.Append(space);
                // For example, operation Save(order) returning int with one After event emits the
                // declaration, "int returnTempObject = this.Save(order);", the dictionary fill,
                // one Publish call with EventType.After, and "return returnTempObject;".
                eventSb.AppendLine(returnDataType + " returnTempObject = this." + operation.Name + "(" + args.ToString() + ");");
            }
            else
            {
                eventSb.Append(space);
                eventSb.AppendLine("this." + operation.Name + "(" + args.ToString() + ");");
            }

            foreach (IEventInfo eventInfo in afterList)
            {
                GetEventDictionary(eventInfo, operation, eventSb, space);
                eventSb.Append(space);
                eventSb.AppendLine("EventEngine.Publish(this, \"" + eventInfo.Name + "\", \"" + operation.Name + "\", this.GetMetadataName(), EventType.After, argsDictionary);");
            }

            if (!returnDataType.Equals("void"))
            {
                eventSb.Append(space);
                // The return line gets no trailing newline, because it is the last line of the
                // body.
                eventSb.Append("return returnTempObject;");
            }

            return eventSb.ToString();
        }

        private void GetEventDictionary(IEventInfo eventInfo, IOperationInfo operation, StringBuilder eventSb, string space)
        {
            // Each event gets a fresh dictionary, so arguments filled for one event never carry
            // over into the next Publish call.
            string argsDict = "argsDictionary = new Dictionary<string, object>();";
            
            eventSb.Append(space);
            eventSb.AppendLine(argsDict);
            
            
            MetadataList<IOperationEventInfo> operationEventInfos = operation.OperationEvents;
            IExtendDataList extend = null;
            
            // Only the first operation-event entry whose name matches the event supplies the
            // argument mapping.
            foreach (IOperationEventInfo opEventInfo in operationEventInfos)
            {
                if (opEventInfo.EventName == eventInfo.Name)
                {
                    extend = opEventInfo.ArgumentMapping;
                    break;
                }
            }
            
            MetadataList<IArgumentInfo> argumentInfos = eventInfo.Arguments;
            foreach (var argument in argumentInfos)
            {
                string key = argument.Name;
                // A mapped value is pasted in as a C# expression, not quoted; when there is no
                // mapping or the value is empty, the literal null is emitted.
                string valueString = extend == null ? "null" : 
                                     string.IsNullOrEmpty(extend.GetValue(key)) ? "null" : extend.GetValue(key); 
                eventSb.Append(space);
                eventSb.AppendLine(string.Format("argsDictionary.Add(\"{0}\", {1});", key, valueString));
            }


        }

        public override string GetDataTypeName(DataType dataType)
        {
            string result = string.Empty;
            // EntityKey types are rewritten only when the root is a persistent entity; every other
            // case defers to the base helper.
            if (dataType != null && dataType.BasicType == BasicDataType.EntityKey)
            {
                if (this.Root is IPersistentEntityInfo)
                {
                    IPersistentEntityInfo persistEnitiy = this.Root as IPersistentEntityInfo;
                    if (persistEnitiy.EntityKey == null)
                    {
                        result = "KeyCriteria";

                    }
                    else {
                        string keyString = persistEnitiy.EntityKey.PropertyName;
                        string importTypeName = persistEnitiy[keyString].DataType.BasicRuntimeTypeName;
                        // For a key property whose runtime type name is "long", this gives
                        // "KeyCriteria<long>", and a collection type becomes
                        // "KeyCriteria<long>[]".
                        result = "KeyCriteria<" + importTypeName + ">";            
                    }

                    if (dataType.IsCollection)
                    {
                        result = result + "[]";
                    }

                } else {
                    result = base.GetDataTypeName(dataType); ;
                }

            }
            else
            {
                result = base.GetDataTypeName(dataType); ;
            }

            return result;
        }
    }
}
