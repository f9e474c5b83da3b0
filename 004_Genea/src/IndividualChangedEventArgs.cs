/*
 * Carries the previous and the new Individual for a change notification. The one-argument
 * constructor records Individual.UnknownIndividual as the previous value, so listeners always
 * receive a non-null old individual from that path.
 */
using System;

namespace Genea {
public class IndividualChangedEventArgs : EventArgs {
	private readonly Individual oldIndividual;
	private readonly Individual newIndividual;

	public IndividualChangedEventArgs(Individual NewIndividual) :
		this(Individual.UnknownIndividual, NewIndividual) {
	}

	public IndividualChangedEventArgs(Individual OldIndividual, Individual NewIndividual) {
		oldIndividual = OldIndividual;
		newIndividual = NewIndividual;
	}

	public Individual OldIndividual {
		get {
			return oldIndividual;
		}
	}

	public Individual NewIndividual {
		get {
			return newIndividual;
		}
	}
}
}
