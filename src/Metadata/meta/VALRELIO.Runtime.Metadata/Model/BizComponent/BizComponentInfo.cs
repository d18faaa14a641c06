/*
 * Models a root metadata object that groups referenced metadata, activities, events and auth
 * items, each held in an owner-aware list that the constructor creates with this object as owner.
 * After the object loads, every event is handed this object's engine. CreateSimpleBizComponent
 * deep-clones the object and moves the clone's list items into a fresh instance, pointing each
 * item's Owner at the new lists. Validator attributes on Name, RefMetadataObjects, Activities,
 * AuthItems and some of their items attach checks for the validation framework to run.
 */
using System.Linq;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model.BizForm;
using VALRELIO.Runtime.Metadata.Model.Diagram;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Metadata.Validation;
using VALRELIO.Runtime.Metadata.Validation.Validators.BizForm;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    /// <summary>
    /// 表示业务构件 BizComponentInfo 
    /// </summary>
    [RootMetadataObject("bizComponent", RootObjectType.BizComponent)]

    [XStreamAlias("bizComponent")]
    public class BizComponentInfo : AbstractRootMetadataObject, IBizComponentInfo
    {
        private NoKeyNotifierList<RefMetadataObject> refMetadataObjects;
        private MetadataList<IBizActivityInfo> activities;
        private NoKeyNotifierList<IBizEventInfo> events;
        private MetadataList<IBizAuthItemInfo> authItems;

        public BizComponentInfo()
        {
            // Each list gets this object as owner plus the camel-case name of the property it
            // backs.
            refMetadataObjects = new NoKeyNotifierList<RefMetadataObject>(this, "refMetadataObjects");
            activities = new MetadataList<IBizActivityInfo>(this, "activities");
            events = new NoKeyNotifierList<IBizEventInfo>(this, "events");
            authItems = new MetadataList<IBizAuthItemInfo>(this, "authItems");
        }

        protected override void OnAfterLoad()
        {
            base.OnAfterLoad();
            // The cast assumes every event is a BizEventInfo, because only that type exposes the
            // Engine setter used here.
            foreach (var ev in events)
            {
                (ev as BizEventInfo).Engine = this.Engine;
            }
        }

        [IdentificationStringValidator]
        [NotNullOrEmptyValidator]
        [MetadataRootObjectNameValidator(RootObjectType.BizComponent)]
        [StringLengthValidator(50)]
        public new string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }


        [RefMetadataObjectsValidator]
        public NoKeyNotifierList<RefMetadataObject> RefMetadataObjects
        {
            get { return refMetadataObjects; }
        }


        [BizActivitiesValidator]
        [MetadataListValidator]
        public MetadataList<IBizActivityInfo> Activities
        {
            get { return activities; }
        }

        public virtual IBizActivityInfo DefaultActivity
        {
            get
            {
                // Returns the first activity flagged IsDefaultActivity in list order, or null when
                // none is flagged; any later flagged activities are ignored here.
                foreach (var a in activities)
                {
                    if (a.IsDefaultActivity)
                    {
                        return a;
                    }
                }
                return null;
            }
        }

        public virtual NoKeyNotifierList<IBizEventInfo> Events
        {
            get { return events; }
        }

        [AuthItemsValidator]
        [MetadataListValidator]
        public MetadataList<IBizAuthItemInfo> AuthItems
        {
            get { return this.authItems; }
        }

        public override RootObjectType ObjectType
        {
            get { return RootObjectType.BizComponent; }
        }


        /// <summary>
        /// Builds the result from a deep clone rather than from this instance, so this object's
        /// lists keep their own items. Only the four lists are carried over; Name and the other
        /// base properties keep their defaults on the new instance.
        /// </summary>
        public virtual IBizComponentInfo CreateSimpleBizComponent()
        {
            BizComponentInfo bfNew = new BizComponentInfo();
            BizComponentInfo bcOld = this.DeepClone<BizComponentInfo>();

            #region refmetadataobjects
            // Iterates a snapshot of the clone's list; each item is added to the new list and then
            // has Owner reset, since it still points at the clone's list.
            var arr = bcOld.RefMetadataObjects.ToArray();
            foreach (var o in arr)
            {
                bfNew.RefMetadataObjects.Add(o);
                o.Owner = bfNew.RefMetadataObjects;
            }
            #endregion

            #region activities
            var arrActivity = bcOld.Activities.ToArray();
            foreach (var o in arrActivity)
            {
                // Activities and auth items are typed by interface, so a cast to IOwnerAware is
                // needed to reach the Owner setter.
                bfNew.Activities.Add(o);
                ((IOwnerAware)o).Owner = bfNew.Activities;
            }
            #endregion

            #region authItems
            var arrAuthItem = bcOld.AuthItems.ToArray();
            foreach (var o in arrAuthItem)
            {
                bfNew.AuthItems.Add(o);
                ((IOwnerAware)o).Owner = bfNew.AuthItems;
            }
            #endregion

            #region bizEvent
            var arrEvent = bcOld.Events.ToArray();
            foreach (var o in arrEvent)
            {
                bfNew.Events.Add(o);
                o.Owner = bfNew.Events;
            }
            #endregion 


            return bfNew;
        }
    }
}
