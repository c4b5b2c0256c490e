using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	[XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
	public class SequentialRing
	{
		private bool ringBaseLocationFirstField;

		private bool ringBaseLocationFirstFieldSpecified;

		private int baseLocationNumberOfRingsField;

		private bool baseLocationNumberOfRingsFieldSpecified;

		private bool continueIfBaseLocationIsBusyField;

		private bool continueIfBaseLocationIsBusyFieldSpecified;

		private bool callerMayStopSearchField;

		private bool callerMayStopSearchFieldSpecified;

		private SequentialRingLocation location1Field;

		private SequentialRingLocation location2Field;

		private SequentialRingLocation location3Field;

		private SequentialRingLocation location4Field;

		private SequentialRingLocation location5Field;

		private CriteriaActivation[] criteriaActivationListField;

		public bool ringBaseLocationFirst
		{
			get
			{
				return this.ringBaseLocationFirstField;
			}
			set
			{
				this.ringBaseLocationFirstField = value;
			}
		}

		[XmlIgnore]
		public bool ringBaseLocationFirstSpecified
		{
			get
			{
				return this.ringBaseLocationFirstFieldSpecified;
			}
			set
			{
				this.ringBaseLocationFirstFieldSpecified = value;
			}
		}

		public int baseLocationNumberOfRings
		{
			get
			{
				return this.baseLocationNumberOfRingsField;
			}
			set
			{
				this.baseLocationNumberOfRingsField = value;
			}
		}

		[XmlIgnore]
		public bool baseLocationNumberOfRingsSpecified
		{
			get
			{
				return this.baseLocationNumberOfRingsFieldSpecified;
			}
			set
			{
				this.baseLocationNumberOfRingsFieldSpecified = value;
			}
		}

		public bool continueIfBaseLocationIsBusy
		{
			get
			{
				return this.continueIfBaseLocationIsBusyField;
			}
			set
			{
				this.continueIfBaseLocationIsBusyField = value;
			}
		}

		[XmlIgnore]
		public bool continueIfBaseLocationIsBusySpecified
		{
			get
			{
				return this.continueIfBaseLocationIsBusyFieldSpecified;
			}
			set
			{
				this.continueIfBaseLocationIsBusyFieldSpecified = value;
			}
		}

		public bool callerMayStopSearch
		{
			get
			{
				return this.callerMayStopSearchField;
			}
			set
			{
				this.callerMayStopSearchField = value;
			}
		}

		[XmlIgnore]
		public bool callerMayStopSearchSpecified
		{
			get
			{
				return this.callerMayStopSearchFieldSpecified;
			}
			set
			{
				this.callerMayStopSearchFieldSpecified = value;
			}
		}

		public SequentialRingLocation location1
		{
			get
			{
				return this.location1Field;
			}
			set
			{
				this.location1Field = value;
			}
		}

		public SequentialRingLocation location2
		{
			get
			{
				return this.location2Field;
			}
			set
			{
				this.location2Field = value;
			}
		}

		public SequentialRingLocation location3
		{
			get
			{
				return this.location3Field;
			}
			set
			{
				this.location3Field = value;
			}
		}

		public SequentialRingLocation location4
		{
			get
			{
				return this.location4Field;
			}
			set
			{
				this.location4Field = value;
			}
		}

		public SequentialRingLocation location5
		{
			get
			{
				return this.location5Field;
			}
			set
			{
				this.location5Field = value;
			}
		}

		[XmlArrayItem("criteriaActivation", IsNullable = false)]
		public CriteriaActivation[] criteriaActivationList
		{
			get
			{
				return this.criteriaActivationListField;
			}
			set
			{
				this.criteriaActivationListField = value;
			}
		}

		public SequentialRing()
		{
		}
	}
}
