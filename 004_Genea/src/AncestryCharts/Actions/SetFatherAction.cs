/*
 * Changes an individual's father as an undoable step: the constructor wraps both the new and the
 * current father as tree persons one generation above the given person, Execute stores the new
 * father and Undo restores the old one or the unknown individual. Both paths save the individual
 * and pass the parents-changed event to the resulting father between the before and after events.
 */
using System;
using Genea.ImExport;

namespace Genea.AncestryCharts.Actions
{
  public class SetFatherAction : Action
  {
    private Person oldFather;
    private Person newFather;
    
    #region Konstruktor
    public SetFatherAction(Person Person, Individual NewFather, FamilyTree FamilyTree)
      : base(Person, FamilyTree)
    {
      this.newFather = FamilyTree.StammbaumPersonErstellen(NewFather, Person, RelationTypes.Father, Person.ElementOptions.RestrictSearch);
      // The old father is captured at construction, so Undo restores the father as it was when the
      // action was built, not as it was at Execute time.
      this.oldFather = FamilyTree.StammbaumPersonErstellen(Person.Individual.Father, Person, RelationTypes.Father, Person.ElementOptions.RestrictSearch);
    }
    #endregion

    public override void Execute()
    {
      this.fireBeforeExecutedEvent();
      base.Execute();
      this.Individual.Father = this.newFather.Individual;
      ImExportManager.Manager.SaveIndividual(this.Individual);
      this.giveChangeParentsEventTo(this.Individual.Father);
      this.fireAfterExecutedEvent();
    }

    public override void Undo()
    {
      this.fireBeforeUndoEvent();
      base.Undo();     
      this.Individual.Father = 
        this.oldFather == null ?
        Individual.UnknownIndividual :
        this.oldFather.Individual;
      ImExportManager.Manager.SaveIndividual(this.Individual);
      this.giveChangeParentsEventTo(this.Individual.Father);
      this.fireAfterUndoEvent();
    }

    public override String Text
    {
      get { return String.Format(LibMessages.SetFather, this.newFather.Individual, this.Individual); }
    }
  }
}
