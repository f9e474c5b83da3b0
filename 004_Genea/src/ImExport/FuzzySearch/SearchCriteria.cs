using System;

namespace Genea.ImExport.FuzzySearch
{
	/// <summary>
	/// A search criterion: its weight and the handler that removes it from the search object.
	/// </summary>
	public class SearchCriteria<T> where T : IFuzzySearchable<T>
	{
		private readonly float metric;
		private readonly ApplySearchCriteriaHandler<T> applyHandler;

		public SearchCriteria(float Metric, ApplySearchCriteriaHandler<T> ApplyHandler)
		{
			this.metric = Metric;
			this.applyHandler = ApplyHandler;
		}

		public float Metric
		{
			get
			{
				return metric;
			}
		}

		public ApplySearchCriteriaHandler<T> ApplyHandler
		{
			get
			{
				return applyHandler;
			}
		}
	}
}
