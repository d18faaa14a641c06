/*
 * Holds one join condition: a left and a right property name joined by an operator. Each setter
 * reads the old value first and raises OnPropertyChanged with it when NotifyEnabled is set;
 * otherwise it only assigns. JoinInfo.CreateCondition creates these objects.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Query
{
	[XStreamAlias("condition")]
	public class JoinConditionInfo : AbstractMetadataObject, IJoinCondition
	{
		#region Properties & Fields

		public string LeftPropertyName
		{
			get { return leftPropertyName; }
			set
			{
				if (NotifyEnabled)
				{
					string oldValue = LeftPropertyName;
					leftPropertyName = value;
					OnPropertyChanged("LeftPropertyName", oldValue, value);
				}
				else
				{
					leftPropertyName = value;
				}
			}
		}

		public string RightPropertyName
		{
			get { return rightPropertyName; }
			set
			{
				if (NotifyEnabled)
				{
					string oldValue = RightPropertyName;
					rightPropertyName = value;
					OnPropertyChanged("RightPropertyName", oldValue, value);
				}
				else
				{
					rightPropertyName = value;
				}
			}
		}

		public JoinOperator Operator
		{
			get { return _operator; }
			set
			{
				if (NotifyEnabled)
				{
				    var _oldValue = this.Operator;
					_operator = value;
					OnPropertyChanged("Operator", _oldValue, value);
				}
				else
				{
					_operator = value;
				}
			}
		}
		#endregion

		private string leftPropertyName;

		private string rightPropertyName;

		private JoinOperator _operator;

	}
}
