/*
 * Holds one fuzzy-search hit with its score and the highest score it could have reached, and ranks
 * hits by that ratio as a percentage.
 */
using System;
using Genea;

namespace Genea.ImExport.FuzzySearch
{
	public class SearchResult<T> : IComparable<SearchResult<T>> where T:IFuzzySearchable<T>
	{
		private readonly T foundObject;
		private readonly float metric;
		private readonly float metricPossible;

		public SearchResult(T FoundObject, float Metric, float MetricPossible)
		{
			this.foundObject     = FoundObject;
			this.metric          = Metric;
			this.metricPossible  = MetricPossible;
		}


		public T FoundObject
		{
			get
			{
				return foundObject;
			}

		}

		public float Metric
		{
			get
			{
				return metric;
			}
		}

		public float MetricPossible
		{
			get
			{
				return metricPossible;
			}
		}

		/// <summary>
		/// The probability of the match in percent, rounded to two decimals.
		/// </summary>
		public float Probability
		{
			get
			{
				// Example: Metric 1 of MetricPossible 3 gives 33.333..., which is rounded to
				// 33.33.
				float result = Metric*100 / MetricPossible;
				return (float) Math.Round(result, 2);
			}
		}

		int IComparable<SearchResult<T>>.CompareTo(SearchResult<T> other)
		{
			// Sorts in ascending order of Probability, so sorting a list puts the weakest matches
			// first; two hits with the same rounded percentage compare equal.
			return this.Probability.CompareTo(other.Probability);
		}

		public override string ToString()
		{
			return 
				string.Format(
					LibMessages.SearchResultFormat, 
					this.FoundObject, 
					this.Probability, 
					this.Metric, 
					this.MetricPossible);
		}
	}
}
