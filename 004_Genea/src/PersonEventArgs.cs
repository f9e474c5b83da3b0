/*
 * Event data carrying one Individual and a list of individuals added beforehand; both can be
 * replaced through their setters.
 */
using System;
using System.Collections.Generic;

namespace Genea
{
    public class PersonEventArgs : EventArgs
    {
        private Individual individual;
        private List<Individual> preAddedIndividuals;

        /// <summary>
        /// The parameterless form uses Individual.UnknownIndividual rather than null, and every
        /// constructor starts PreAddedIndividuals as an empty list.
        /// </summary>
        public PersonEventArgs()
            : this(Individual.UnknownIndividual)        { }

        public PersonEventArgs(Individual Person)
        {
            this.individual = Person;
            this.preAddedIndividuals = new List<Individual>();
        }

        public Individual Individual
        {
            get { return individual; }
            set { individual = value; }
        }

        public List<Individual> PreAddedIndividuals
        {
            get { return preAddedIndividuals; }
            set { preAddedIndividuals = value; }
        }
    }
}
