namespace Genea.AncestryCharts.Creation
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

	/// <summary>
	/// Walks the family tree from one start person, adding parents, spouses and children per each
	/// person's ElementOptions and recursing into the traced ones.
	/// </summary>
	public class StandardTraversion : StammbaumTraversion
	{
		private bool schonErstellt = false;

        public StandardTraversion(FamilyTree FamilyTree)
            : base(FamilyTree)          { }

        public override string ThreadName
		{
			get
			{
				return "Standard-Traversion";
			}
		}
 
		protected override void startThread(object Person)
		{
            if (Person == null)
            {
                // The message text is passed as the parameter name, because this constructor's
                // single argument is the parameter name.
                throw new ArgumentNullException("Person mustn't be null");
            }

            AncestryCharts.Person p = Person as AncestryCharts.Person;

            if (p == null)
            {
                throw new ArgumentException("Person muss vom Typ Genea.Stammbaum.StammbaumPerson sein");
            }

            fireStartedEvent();

            // The start person is always analysed with ErneutAnalysieren true, so a person already
            // recorded from an earlier run is processed again with all of its search flags.
            this.AnalysierePerson(p, true, null);
  
            this.fireFinishedEvent();
        }

        /// <summary>
        /// Analysiert die Person. Dabei wird rekursiv alle Kinder, Mutter/Vater und alle Partner analysiert.
        /// </summary>
        /// <param name="StammbaumPerson">Die zu analysierende Person</param>
        /// <param name="Ausgangsfamilie">Wenn eine zusätzliche Person zu einem anderen Ausgangspunkt geholt wird, wird der weg ab dem Ausgangspunkt automatisch nur von selbst analysiert. 
        /// dement sprechend können immer dann gesichert die Kinder mit in den Stammbaum geholt werden, wenn die Person das erste mal in diesem Aufruf zu erst vorkommt. In diesem Fall kann
        /// in der Ausgangsfamilie der jeweils andere Partner ermittelt werden(ja->in den Stammbaum holen; nein->nicht in den Stammbaum holen).</param>
        /// <param name="ErneutAnalysieren">Hat den gleichen Ewert wie die uebergebene Person.SoUpdated<br/>
        /// Wenn sie auf true steht, werden alle ElementOptionen uebernommen und die Person erneut analysiert. Udpatet aber wird die Person/
        /// das SoUpdated der Person nicht. Dieses ist aber wichtig, denn eine frueher akutalisierte Person wird durch eine Umorganisiation
        /// u.U. nicht mehr erkannt, da schon eine neuere Stammbaumpersonen-Instanz in der Liste vorhanden ist und von dieser dann durch den
        /// Algorithmus nciht mehr gefunden wird. Wenn also eine erneut aktualisierte Person im Zuge der Umorganisation wieder gefunden wird,
        /// so kann der korrekte verweis auf die neue StammbaumPerson udptaetd werden.</param>
        public void AnalysierePerson(AncestryCharts.Person StammbaumPerson, bool ErneutAnalysieren, Familie Ausgangsfamilie)
        {
            Trace.WriteLine(string.Format(LogMessages.TraversionAnalyzePerson, this,
                this.FamilyTree, StammbaumPerson), TraceCategories.Traversion);

            bool searchChildrenInOtherFamilies = StammbaumPerson.ElementOptions.SearchChildrenInOtherFamilies;
            bool searchSpouses = StammbaumPerson.ElementOptions.SearchSpouses;
            bool searchChildrenInMainFamily = StammbaumPerson.ElementOptions.SearchChildrenInMainFamily;
            bool searchMother = StammbaumPerson.ElementOptions.SearchMother;
            bool searchFather = StammbaumPerson.ElementOptions.SearchFather;

            // Persons are keyed by Individual.Id, so a second tree instance of the same individual
            // replaces the recorded one instead of being added next to it.
            if (this.analysiertePersonen.ContainsKey(StammbaumPerson.Individual.Id))
            {
                ElementOptions bereitsBenutzteElementeOptions = this.analysiertePersonen[
                    StammbaumPerson.Individual.Id].ElementOptions;

                if (!ErneutAnalysieren)
                {
                    // Equal options mean this person already went through with the same flags,
                    // which also ends recursion through cycles such as child back to parent.
                    if (bereitsBenutzteElementeOptions.Equals(StammbaumPerson.ElementOptions))
                    {
                        // diese Person braucht nicht erneut analysiert zu werden...
                        return;
                    }
                    // Es muss jetzt entschieden werden, welche Mengen (searchChildrenInOtherFamilies, searchSpouses, searchChildrenInOriginatingFamily)
                    // bzw. welche traces (traceChildrenInOtherFamilies, traceSpouses)
                    // erneut bearbeitet werden müssen. Hierzu wird jeder Wert in der aktuellen ElementOptions (StammbaumPerson.ElementOptions) ggf.
                    // auf true gestellt, wenn er in (bereitsBenutzteElementeOptions, StammbaumPerson.ElementOptions) verwendet werden würde.

                    searchChildrenInOtherFamilies = (bereitsBenutzteElementeOptions.SearchChildrenInOtherFamilies != StammbaumPerson.ElementOptions.SearchChildrenInOtherFamilies ||
                        bereitsBenutzteElementeOptions.TraceChildrenInOtherFamilies != StammbaumPerson.ElementOptions.TraceChildrenInOtherFamilies);

                    searchSpouses = (bereitsBenutzteElementeOptions.SearchSpouses != StammbaumPerson.ElementOptions.SearchSpouses ||
                        bereitsBenutzteElementeOptions.TraceSpouses != StammbaumPerson.ElementOptions.TraceSpouses);

                    searchChildrenInMainFamily = (bereitsBenutzteElementeOptions.SearchChildrenInMainFamily != StammbaumPerson.ElementOptions.SearchChildrenInMainFamily ||
                        bereitsBenutzteElementeOptions.TraceChildrenInMainFamily != StammbaumPerson.ElementOptions.TraceChildrenInMainFamily);

                    searchMother = (bereitsBenutzteElementeOptions.SearchMother != StammbaumPerson.ElementOptions.SearchMother ||
                        bereitsBenutzteElementeOptions.TraceMother != StammbaumPerson.ElementOptions.TraceMother);

                    searchFather = (bereitsBenutzteElementeOptions.SearchFather != StammbaumPerson.ElementOptions.SearchFather ||
                        bereitsBenutzteElementeOptions.TraceFather != StammbaumPerson.ElementOptions.TraceFather);

                    // Lifting RestrictSearch or switching on GuessMissingRelations can change
                    // which persons are created or found, so every relation group is redone.
                    if ((StammbaumPerson.ElementOptions.RestrictSearch != true && bereitsBenutzteElementeOptions.RestrictSearch != false) ||
                        (StammbaumPerson.ElementOptions.GuessMissingRelations != false && bereitsBenutzteElementeOptions.GuessMissingRelations != true))
                    {
                        searchChildrenInOtherFamilies = true;
                        searchSpouses = true;
                        searchChildrenInMainFamily = true;
                        searchMother = true;
                        searchFather = true;
                    }
                }
				// The newer instance replaces the stored one so later options comparisons use the
				// options that were actually applied.
				this.analysiertePersonen[StammbaumPerson.Individual.Id] = StammbaumPerson;
			}
			else
			{
				this.analysiertePersonen.Add(StammbaumPerson.Individual.Id, StammbaumPerson);
			}
			// wenn noch Ebenen fehlen, müssen sie hinzugefügt werden
			this.FamilyTree.EbeneAnlegen(StammbaumPerson.GenerationNumber);
			this.FamilyTree.EbeneAnlegen(StammbaumPerson.GenerationNumber+1);
			this.FamilyTree.EbeneAnlegen(StammbaumPerson.GenerationNumber-1);

            // Vater und Mütter in den Stammbaum holen, falls gewünscht
            if (searchFather || searchMother)
            {
                // Both parents are created whenever either search flag is set, even if only one of
                // them was asked for.
                AncestryCharts.Person fatherInTree = this.FamilyTree.StammbaumPersonErstellen(
                    StammbaumPerson.Individual.Father, StammbaumPerson,
                    RelationTypes.Father,
                    StammbaumPerson.ElementOptions.RestrictSearch);
                AncestryCharts.Person motherInTree = this.FamilyTree.StammbaumPersonErstellen(
                    StammbaumPerson.Individual.Mother, StammbaumPerson,
                    RelationTypes.Mother,
                    StammbaumPerson.ElementOptions.RestrictSearch);

                // A parent is placed only if known, or if guessing is on, so that unknown parents
                // do not show up as placeholders otherwise.
                if (StammbaumPerson.ElementOptions.GuessMissingRelations ||
                    StammbaumPerson.Individual.Father != Individual.UnknownIndividual)
                {
                    this.FamilyTree.PersonFinden(fatherInTree, new RelatedPerson(StammbaumPerson, RelationTypes.Father));
                }
                if (StammbaumPerson.ElementOptions.GuessMissingRelations || 
                    StammbaumPerson.Individual.Mother != Individual.UnknownIndividual)
                {
                    this.FamilyTree.PersonFinden(motherInTree, new RelatedPerson(StammbaumPerson, RelationTypes.Mother));
                }

                // Die Familie, in der diese Person das erste mal in diesem Durchlauf vorkommt (hauptsächlich
                // zum Ermitteln der anderen Person in dieser Familie)
                Familie Familie1 = new Familie(StammbaumPerson.Father, StammbaumPerson.Mother, new List<AncestryCharts.Person>(new AncestryCharts.Person[] { StammbaumPerson }));

                // analysieren...
                if (StammbaumPerson.ElementOptions.TraceFather && StammbaumPerson.Father != null &&
                    StammbaumPerson.Father.IsKnown)
                {
                    AnalysierePerson(fatherInTree, false, Familie1);
                }

                if (StammbaumPerson.ElementOptions.TraceMother && StammbaumPerson.Mother != null &&
                    StammbaumPerson.Mother.IsKnown)
                {
                    AnalysierePerson(motherInTree, false, Familie1);
                }
            }

            // Partner
            AncestryCharts.Person partnerInOriginatingFamily = getPartnerInOriginatingFamily(StammbaumPerson, Ausgangsfamilie);
            List<AncestryCharts.Person> spousesInTree = new List<AncestryCharts.Person>();

            if (searchSpouses)
            {
                // Partner (und jeweils Die Familie in der diese Person das erste mal in diesem Durchlauf vorkommt (hauptsächlich
                // zum Ermitteln der anderen Person in dieser Familie)
                foreach (Marriage marriage in StammbaumPerson.Individual.GetMarriages(SortOrder.Ascending))
                {
                    Individual spouse = marriage.GetPartnerOf(StammbaumPerson.Individual);
                    if (spouse != null)
                    {
                        // The partner from the originating family is left out here because the
                        // caller already reached or will reach it.
                        if (partnerInOriginatingFamily == null ||
                            !spouse.Equals(partnerInOriginatingFamily.Individual))
                        {
                            AncestryCharts.Person spouseInTree = this.FamilyTree.StammbaumPersonErstellen(
                                spouse, StammbaumPerson, RelationTypes.Spouse,
                                StammbaumPerson.ElementOptions.RestrictSearch);
                            this.FamilyTree.PersonFinden(spouseInTree, new RelatedPerson(StammbaumPerson, RelationTypes.Spouse));
                            spousesInTree.Add(spouseInTree);
                        }
                    }
                }
            }

            // Placing is done after all spouses are created, so traced spouses see the full
            // spousesInTree list of this person.
            if (searchSpouses)
            {
                // Partner
                if (partnerInOriginatingFamily != null)
                {
                    this.FamilyTree.PersonFinden(partnerInOriginatingFamily, new RelatedPerson(StammbaumPerson, RelationTypes.Spouse));
                }

                foreach (AncestryCharts.Person spousesInTreeElement in spousesInTree)
                {
                    this.FamilyTree.PersonFinden(spousesInTreeElement, new RelatedPerson(StammbaumPerson, RelationTypes.Spouse));

                    if (StammbaumPerson.ElementOptions.TraceSpouses)
                    {
                        Familie Familie1 = new Familie(spousesInTreeElement.Father, spousesInTreeElement.Mother, new List<AncestryCharts.Person>(new AncestryCharts.Person[] { spousesInTreeElement }));
                        AnalysierePerson(spousesInTreeElement, false, Familie1);
                    }
                }
            }
            // Kinder
            {
                // Die Familie, in der diese Person das erste mal in diesem Durchlauf vorkommt (hauptsächlich
                // zum Ermitteln der anderen Person in dieser Familie), braucht hier nicht gebildet werden. aber
                // über die Familien wird iteriert, um weniger rechenintensive Vergleiche mit
                // Ausgangfamilien = Familie1 zu machen und sogar diese wegzulassen, wo dies nicht nötig ist.
                List<AncestryCharts.Person> childrenInTree = new List<AncestryCharts.Person>();
                // The other parent decides whether a child belongs to the main family, a placed
                // spouse's family, or neither.
                foreach (Individual child in StammbaumPerson.Individual.Children)
                {
                    Individual otherSpouse = null;

                    if (child.Father.Equals(StammbaumPerson.Individual))
                    {
                        otherSpouse = child.Mother;
                    }
                    else if (child.Mother.Equals(StammbaumPerson.Individual))
                    {
                        otherSpouse = child.Father;
                    }

                    AncestryCharts.Person childInTree = this.FamilyTree.StammbaumPersonErstellen(child, StammbaumPerson,
                        RelationTypes.Child, StammbaumPerson.ElementOptions.RestrictSearch);

                    /*
                     *  Es sollen nach Möglichkeit nur die Kinder hinzugefügt werden, die von den bereits hinzugefügten Ehepartnern auch stammen,
                     *  also aus einer Ehe mit einem in diesem Aufruf schon hinzugefügten Ehepartner/dessen Ehen kommt.
                     *  Wenn also die Ehepartner referenziert sind, und andere Aufrufe diese noch bis zu der Generaiton hinaus holen,
                     *  in der diese "richtigen" Kinder sind, so tauchen auch diese in der Liste auf. Und es gibt den Punkt der Ehepartner/sie ist endlich erreicht, wo
                     *  die Kinder dann erreicht werden, die nicht aus einer Ehe mit der "folgenden" Generation kommt.
                     *  
                     *  Es muss in der aktuellen Familie jetzt der jeweilige andere Ehepartner von StammbaumPerson ermittelt werden.
                     *  Den Partner brauche ich auch noch, wenn die Familie noch nicht getraced wird, da ich schauen muss, wie tief ich die Kinder
                     *  Trace, da sie ja nicht aus der ersten Ehe kommen, sondern aus einer späteren.
                     */
                    bool mitHinzufuegen;
                    bool mitTracen;
                    // A child without a known other parent, or without an originating family,
                    // counts as a main-family child.
                    if (partnerInOriginatingFamily == null || otherSpouse == null ||
                        otherSpouse.Equals(partnerInOriginatingFamily.Individual))
                    {
                        //Kind kommt aus der Ausgangsfamilie
                        mitHinzufuegen = searchChildrenInMainFamily;
                        mitTracen = StammbaumPerson.ElementOptions.TraceChildrenInMainFamily;
                    }
                    else if (spousesInTree.Contains(this.FamilyTree.StammbaumPersonErstellen(
                        otherSpouse, StammbaumPerson, RelationTypes.Spouse, StammbaumPerson.ElementOptions.RestrictSearch)))
                    {
                        //Kind kommt aus einer der ehen, die in spousesInTree hinterlegt sind, wird in der vorhandenen Familie also als eingespouset entdeckt werden.
                        mitHinzufuegen = searchChildrenInOtherFamilies;
                        mitTracen = StammbaumPerson.ElementOptions.TraceChildrenInOtherFamilies;
                    }
                    else
                    {
                        //Kind kommt aus einer späteren Ehe, die aus diesem Aufruf heraus, also über diese StammbaumPerson, nicht hinzugefügt werden kann, weil
                        //sie von einer späteren Verbindung stammt.
                        mitHinzufuegen = false;
                        mitTracen = false;
                    }

                    //Kind nur hinzufügen, wenn gewünscht
                    if (mitHinzufuegen)
                    {
                        this.FamilyTree.PersonFinden(childInTree, new RelatedPerson(StammbaumPerson, RelationTypes.Child));

                        // Only children that are both placed and traced are recursed into, after
                        // the loop so that all siblings are placed first.
                        if (mitTracen)
                        {
                            childrenInTree.Add(childInTree);
                        }
                    }
                }


                foreach (AncestryCharts.Person children in childrenInTree)
                {
                    Familie Familie1 = new Familie(children.Father, children.Mother, new List<AncestryCharts.Person>(new AncestryCharts.Person[] { children }));
                    AnalysierePerson(children, false, Familie1);
                }
            }
        }
        /// <summary>
        /// Ermittelt, ob die Person in der Ausgangsfamilie der männliche oder weibliche Teil ist, wofür sie steht
        /// und ob sie noch nicht eingefügt wurde und gibt dann den jeweils anderen Ehepartner zurück
        /// </summary>
        /// <param name="StammbaumPerson">Die Zu untersuchende Person</param>
        /// <param name="Ausgangsfamilie">Die Ausgangsfamilie</param>
        /// <returns>null, wenn die Person nicht in der Ausgangsfamilie ist; der andere Ehepartner, sonst</returns>
        private AncestryCharts.Person getPartnerInOriginatingFamily(AncestryCharts.Person StammbaumPerson, Familie Ausgangsfamilie)
        {
            // Gender wins over the position in the family: a male is always given the mother, even
            // if he was stored as the family's Vater.
            if (Ausgangsfamilie != null)
            {
                //bestimmen in welchem Teil der Ausgangsfamilie diese Person steht
                if (StammbaumPerson.Individual.Gender == Gender.Male ||
                    (Ausgangsfamilie.Vater != null && StammbaumPerson.Equals(Ausgangsfamilie.Vater) && 
                    Ausgangsfamilie.Vater != AncestryCharts.Person.UnknownPerson))
                {
                    //Andere Ehepartnerin heraussuchen und zurückgeben
                    return Ausgangsfamilie.Mutter;
                }
                else if (StammbaumPerson.Individual.Gender == Gender.Female ||
                    (Ausgangsfamilie.Mutter != null && StammbaumPerson.Equals(Ausgangsfamilie.Mutter) && 
                    Ausgangsfamilie.Mutter != AncestryCharts.Person.UnknownPerson))
                {
                    //Anderen Ehemann heraussuchen und zurückgeben
                    return Ausgangsfamilie.Vater;
                }
                
                // keine weiteren Fälle, außer 'erbackes Geschlecht' 
                // (Unkown = ausgeschlossen, da es a priori nicht gehen kann und in einem aufwendigeren Algorithmus rausgesucht werden müsste)
                else
                {
                    return null;
                }
            }
            else
            {
                //sollte die Ausgangsfamilie nicht vorhanden sein, so gibt es auch keine andere Ehefrau/keinen anderen Ehemann.
                return null;
            }
        }
	}
}
