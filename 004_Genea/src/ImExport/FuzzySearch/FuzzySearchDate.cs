using System;
using System.Reflection;

namespace Genea.ImExport.FuzzySearch
{
	/// <summary>
	/// A date property that is compared after the search: each day of difference costs MetricPerDay,
	/// an unknown date costs MetricUnknown.
	/// </summary>
	public class FuzzySearchDate
	{
		private readonly PropertyInfo property;
		private readonly float metricPerDay;
		private readonly float metricUnknown;

		public FuzzySearchDate(PropertyInfo Property, float MetricPerDay, float MetricUnknown)
		{
			this.property = Property;
			this.metricPerDay = MetricPerDay;
			this.metricUnknown = MetricUnknown;
		}

		public PropertyInfo Property
		{
			get
			{
				return property;
			}
		}

		public float MetricPerDay
		{
			get
			{
				return metricPerDay;
			}
		}

		public float MetricUnknown
		{
			get
			{
				return metricUnknown;
			}
		}
	}
}
