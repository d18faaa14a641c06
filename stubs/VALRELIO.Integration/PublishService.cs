// Stand-in for the VALRELIO application server's publish service (the host's implementation of
// VALRELIO.Runtime.Ioc.IPublishService), which is not available. IocManagerUtils finds it in the assembly VALRELIO.Integration.
// It keeps the host's record of published dynamic business components in the table VALRELIO_PUBLISHED_BIZ_COMPONENT
// (created when missing) of the GSQL database, so inside a DefaultTransactionScope it commits or rolls back with the
// component's own storage.
using System;
using System.Data;
using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Ioc;
using VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent;
using VALRELIO.Runtime.Metadata.Model.BizComponent;

namespace VALRELIO.Integration
{
    public class PublishService : IPublishService
    {
        private const string CreateTable = "CREATE TABLE IF NOT EXISTS VALRELIO_PUBLISHED_BIZ_COMPONENT (F_METADATA_NAME VARCHAR(255) NOT NULL COLLATE NOCASE PRIMARY KEY, F_PORTAL_MENU SMALLINT NOT NULL, F_ENABLED SMALLINT NOT NULL, F_UPDATE_TIME TIMESTAMP NOT NULL)";

        /// <summary>
        /// Records the component as published and enabled, with its options.
        /// </summary>
        public void Publish(IBizComponentInfo bizComp, PublishOptions options = null)
        {
            DataParameter[] parameters =
            {
                new DataParameter(":name", bizComp.FullName),
                new DataParameter(":menu", options != null && options.IsPublishPortalMenu ? 1 : 0, DbType.Int16)
            };
            this.Execute(access =>
            {
                access.ExecuteNonQuery("DELETE FROM VALRELIO_PUBLISHED_BIZ_COMPONENT WHERE F_METADATA_NAME=:name", parameters);
                access.ExecuteNonQuery("INSERT INTO VALRELIO_PUBLISHED_BIZ_COMPONENT (F_METADATA_NAME,F_PORTAL_MENU,F_ENABLED,F_UPDATE_TIME) VALUES(:name,:menu,1,now())", parameters);
                return null;
            });
        }

        public void UndoPublish(IBizComponentInfo bizComp)
        {
            this.Execute(access => access.ExecuteNonQuery("DELETE FROM VALRELIO_PUBLISHED_BIZ_COMPONENT WHERE F_METADATA_NAME=:name", new DataParameter(":name", bizComp.FullName)));
        }

        public void SetDisable(IBizComponentInfo bizComp)
        {
            this.SetEnabled(bizComp.FullName, false);
        }

        public void SetEnable(IBizComponentInfo bizComp)
        {
            this.SetEnabled(bizComp.FullName, true);
        }

        /// <summary>
        /// The record of a published component, or null when it is not published.
        /// </summary>
        public PublishedBizComponent GetPublished(string fullName)
        {
            return (PublishedBizComponent)this.Execute(access =>
            {
                using (IDataReader reader = access.SelectReader("SELECT F_PORTAL_MENU,F_ENABLED FROM VALRELIO_PUBLISHED_BIZ_COMPONENT WHERE F_METADATA_NAME=:name", new DataParameter(":name", fullName)))
                {
                    return reader.Read()
                        ? new PublishedBizComponent { FullName = fullName, PortalMenu = reader.GetInt32(0) != 0, Enabled = reader.GetInt32(1) != 0 }
                        : null;
                }
            });
        }

        private void SetEnabled(string fullName, bool enabled)
        {
            this.Execute(access => access.ExecuteNonQuery("UPDATE VALRELIO_PUBLISHED_BIZ_COMPONENT SET F_ENABLED=:enabled,F_UPDATE_TIME=now() WHERE F_METADATA_NAME=:name",
                new DataParameter(":enabled", enabled ? 1 : 0, DbType.Int16), new DataParameter(":name", fullName)));
        }

        private object Execute(Func<GSqlDataAccess, object> action)
        {
            GSqlDataAccess access = GSqlDataAccessFactory.GetDataAccess();
            try
            {
                access.OpenDatabase();
                access.ExecuteNonQuery(CreateTable);
                return action(access);
            }
            finally
            {
                access.CloseDatabase();
            }
        }
    }

    /// <summary>
    /// A published dynamic business component as the host records it.
    /// </summary>
    public class PublishedBizComponent
    {
        public string FullName { get; set; }

        public bool PortalMenu { get; set; }

        public bool Enabled { get; set; }
    }
}
