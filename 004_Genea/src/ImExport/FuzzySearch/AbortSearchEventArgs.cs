/*
 * Carries the state of a fuzzy search at the point where it may be aborted: the results so far,
 * two metrics and the number of passes.
 */
using System;

namespace Genea.ImExport.FuzzySearch
{
  public class AbortSearchEventArgs<T> : EventArgs where T : IFuzzySearchable<T>
  {
    private SearchResultCollection<T> foundObjects;
    private Single metricBase;
    private Single metricComplete;
    private Int32 passCount;

    public AbortSearchEventArgs(SearchResultCollection<T> FoundObjects, Single MetricBase, Single MetricComplete, Int32 PassCount)
    {
      this.foundObjects = FoundObjects;
      this.metricBase = MetricBase;
      this.metricComplete = MetricComplete;
      this.passCount = PassCount;
    }

    public SearchResultCollection<T> FoundObjects
    {
      get { return this.foundObjects; }
    }

    public Single MetricBase
    {
      get { return this.metricBase; }
    }

    public Single MetricComplete
    {
      get { return this.metricComplete; }
    }

    public Single Probability
    {
      // Gives MetricBase as a percentage of MetricComplete, e.g. 3 of 4 gives 75; the arithmetic
      // is in Single, so a zero MetricComplete yields infinity or NaN rather than an exception.
      get { return (this.MetricBase * 100f) / this.MetricComplete; }
    }

    public Int32 PassCount
    {
      get { return this.passCount; }
    }
  }
}
