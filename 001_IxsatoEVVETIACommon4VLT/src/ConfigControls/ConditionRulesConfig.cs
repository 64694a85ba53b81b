/*
 * XML-serialized settings for condition rules: an AtLeastOne flag and an ordered list of rules.
 * Each rule names an entity class, a property by id and display name, its data type, a condition
 * and a text value, and whether the rule is checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace Ixsato.EVVETIA.Common4VLT.ConfigControls
{
	#region Config
	[Serializable]
	public class ConditionRulesConfig
	{
		[XmlAttribute] 
		public bool AtLeastOne { get; set; }
		[XmlArrayItem("ConditionRule", IsNullable = false)]
		public List<ConditionRule> ConditionRules { get; set; }

		public ConditionRulesConfig()
		{
			AtLeastOne = false;
			ConditionRules = new List<ConditionRule>();
		}
	}


	[Serializable]
	public class ConditionRule
	{
		[XmlAttribute]
		public bool Checked { get; set; }
		[XmlAttribute]
		public Enums.ClassIds EntityClassId { get; set; }
		[XmlAttribute]
		public string Condition { get; set; }
		[XmlAttribute]
		public string Value { get; set; }
		[XmlAttribute]
		public long PropDefId { get; set; }
		[XmlAttribute]
		public string DisplayName { get; set; }
		[XmlAttribute]
		public string DataType { get; set; }

		/// <summary>
		/// One-line text giving the class, quoted display name, data type, condition and quoted
		/// value, in that order.
		/// </summary>
		public string ToInfo()
		{
			return $"{EntityClassId.ToString()} '{DisplayName}' {DataType} {Condition} '{Value}'";
		}
	}
	#endregion
}
