/*
 * Lets the user search for a person and pick one from the result list. The filter controls in the
 * group box form a search template, read through IndividualData. PersonenSuchen runs the fuzzy
 * search on a background thread, which hands every UI change back to the form with Invoke and
 * fills listViewPersonen with items whose Tag holds the SearchResult. Person and Individuals read
 * those tags back from the selection. A new person can also be entered from the template, saved
 * and returned as the selection. The thread is aborted and joined before a new search starts and
 * when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Genea.Tools;
using Genea.Tools.Help;
using Genea.ImExport.FuzzySearch;
using Genea.Tools.Settings;

namespace Genea.Input
{
  /// <summary>
  /// Dialog mit dem man Personen zur Auswahl angezeigt bekommt.
  /// </summary>
  public partial class SelectPersonDialog : Form
  {
    #region Fields

    /// <summary>
    /// Read on Load and at the start of each search to decide whether the unknown-individual row is
    /// put at the top of the cleared list.
    /// </summary>
    private bool zeigeUnbekanntePerson = true;

    #endregion

    #region Constructors

    /// <summary>
    /// Erzeugt einen Dialog.
    /// </summary>
    public SelectPersonDialog()
    {
      InitializeComponent();
      // Must come after InitializeComponent, which creates the list view;
      // listViewPersonen_ColumnClick casts the sorter back to PersonenListeComparer.
      listViewPersonen.ListViewItemSorter = new PersonenListeComparer();
    }

    /// <summary>
    /// Creates a new instance of type SelectPersonDialog
    /// </summary>
    public SelectPersonDialog(IEnumerable<Individual> PreAddedIndividuals) : this()
    {
      // Pre-added individuals go through personToListViewItem, so their probability column stays
      // empty, like the unknown-individual row.
      foreach (Individual Individual in PreAddedIndividuals)
      {
          listViewPersonen.Items.Add(personToListViewItem(Individual));
      }
    }
    #endregion

    #region Properties

    /// <summary>
    /// Gets the selected person.
    /// </summary>
    public Individual Person
    {
      get
      {
        // Returns null when nothing is selected; with MultiSelect on, the last selected item wins.
        Individual Result = null;     
        foreach (ListViewItem Item in listViewPersonen.SelectedItems)
        {
          // Every item this class adds carries a SearchResult in its Tag, set by
          // suchergebnisToListViewItem.
          Result = ((Item.Tag as SearchResult<Individual>).FoundObject);
        }
        return Result;
      }     
    }

    /// <summary>
    /// Gets the selected individuals.
    /// </summary>
    public IEnumerable<Individual> Individuals
    {
      get
      {
        foreach (ListViewItem Item in listViewPersonen.SelectedItems)
        {
          // Lazily yields the selection at the time of enumeration, not at the time the property
          // is read.
          yield return ((Item.Tag as SearchResult<Individual>).FoundObject);
        }
      }     
    }

    /// <summary>
    /// Gets or sets a value indicating whether more than one person can be selected at once.
    /// </summary>
    public bool MultiSelect
    {
      get
      {
        return listViewPersonen.MultiSelect;
      }
      set
      {
        listViewPersonen.MultiSelect = value;
      }
    }

    private void neuePersonEingeben()
    {
      Trace.WriteLine(LogMessages.EnteringNewPerson, ClientTraceCategories.Dialogs);
      // The template is cloned, so edits in the new-person dialog do not reach this dialog's
      // controls.
      PersonDataDialog PersonBearbeitenDialog = new PersonDataDialog(this.IndividualData.CloneGeneric());
      PersonBearbeitenDialog.FormClosed += new FormClosedEventHandler(personBearbeitenDialog_Closed);
      // Saving is left to personBearbeitenDialog_Closed, which stores the person, selects it and
      // closes this dialog with OK.
      PersonBearbeitenDialog.SaveAutomatically = false;
      // Shown modeless, so this dialog stays usable while the person is entered.
      PersonBearbeitenDialog.Show();
    }

    /// <summary>
    /// Gets or sets the individual's IndividualName.
    /// </summary>
    public IndividualName IndividualName
    {
        get
        {
            return this.individualnameControl1.IndividualName;
        }
        set
        {
            this.individualnameControl1.IndividualName = value;
        }
    }

    /// <summary>
    /// Gets or sets the gender of the the individual expected to be in the result list.
    /// </summary>
    public Gender Gender
    {
      get
      {
        return geschlechtControl.SelectedGender;
      }
      set
      {
        geschlechtControl.SelectedGender = value;
      }
    }

    /// <summary>
    /// Gets or sets the father of the the individual expected to be in the result list.
    /// </summary>
    public Individual Father
    {
      get
      {
        return personControlVater.Person;
      }
      set
      {
        personControlVater.Person = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the father box can be accessed.
    /// </summary>
    public bool VaterKannAusgewaehltWerden
    {
      get
      {
        return personControlVater.Enabled; 
      }
      set
      {
        personControlVater.Enabled = value;
      }
    }

    /// <summary>
    /// Gets or sets the mother of the individual expected to be in the result list.
    /// </summary>
    public Individual Mother
    {
      get
      {
        return personControlMutter.Person;
      }
      set
      {
        personControlMutter.Person = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the mother box can be accessed.
    /// </summary>
    public bool MutterKannAusgewaehltWerden
    {
      get
      {
        return personControlMutter.Enabled;
      }
      set
      {
        personControlMutter.Enabled = value;
      }
    }

    /// <summary>
    /// Gets or sets the occupation of the individual expected to be in the result list.
    /// </summary>
    public string Occupation
    {
      get
      {
        return nameTextBoxBeruf.Text;
      }
      set
      {
        nameTextBoxBeruf.Text = value;
      }
    }
    /// <summary>
    /// Gets or sets the Address of the individual expected to be in the result list.
    /// </summary>
    public string Address
    {
        get
        {
            return this.adressControlWohnort.Address;
        }
        set
        {
            this.adressControlWohnort.Address = value;
        }
    }

    /// <summary>
    /// Gets or sets the address of the individual's birth expected to be in the result list.
    /// </summary>
    public string AddressOfBirth 
    {
      get
      {
        return this.addressControl1.Address;
      }
      set
      {
        this.addressControl1.Address = value;
      }
    }

    /// <summary>
    /// Gets or sets the Date of the individual's birth 
    /// </summary>
    public Date DateOfBirth
    {
        get
        {
            return this.datumControlGeburt.Date;
        }
        set
        {
            this.datumControlGeburt.Date = value;
        }
    }

    /// <summary>
    /// Gets or sets the Date of the individual's baptism 
    /// </summary>
    public Date DateOfBaptism
    {
        get
        {
            return this.datumControlTaufe.Date;
        }
        set
        {
            this.datumControlTaufe.Date = value;
        }
    }

    /// <summary>
    /// Gets or sets the Date of the individual's death 
    /// </summary>
    public Date DateOfDeath
    {
        get
        {
            return this.datumControlTod.Date;
        }
        set
        {
            this.datumControlTod.Date = value;
        }
    } 
    /// <summary>
    /// Gets or sets the Date of the individual's Funeral 
    /// </summary>
    public Date DateOfFuneral
    {
        get
        {
            return this.dateControlFuneral.Date;
        }
        set
        {
            this.dateControlFuneral.Date = value;
        }
    }
    
    /// <inheritdoc cref="Individual.PartnerId"/>
    public Individual Partner
    {
      get
      {
          return personControlPartner.Person;
      }
      set
      {
          personControlPartner.Person = value;
      }
    }

    /// <summary>
    /// Free-text number of the searched individual, taken straight from textBoxNumber.
    /// </summary>
    public string Number
    {
        get
        {
            return this.textBoxNumber.Text;
        }
        set
        {
            this.textBoxNumber.Text = value;
        }
       
    }



    /// <summary>
    /// return an <see cref="Individual"/> constructed by my PersonControls
    /// </summary>
    public Individual IndividualData
    {
        get
        {
            // Builds a fresh Individual from the controls on every read, so changing the result
            // does not change the controls.
            return new Individual()
            {
                Name = this.IndividualName,
                Gender = this.Gender,
                Occupation = this.Occupation,
                Address = this.Address,
                AddressOfBirth = this.AddressOfBirth,
                DateOfBirth = this.DateOfBirth,
                DateOfBaptism = this.DateOfBaptism,
                DateOfDeath = this.DateOfDeath,
                DateOfFuneral = this.DateOfFuneral,
                Father = this.Father,
                Mother = this.Mother,
                PartnerId = this.Partner.Id,
                Number = this.Number
            };

        }
        set
        {
            this.IndividualName = value.Name;
            this.Gender = value.Gender;
            this.Occupation = value.Occupation;
            this.Address = value.Address;
            this.AddressOfBirth = value.AddressOfBirth;
            this.DateOfBirth = value.DateOfBirth;
            this.DateOfBaptism = value.DateOfBaptism;
            this.DateOfDeath = value.DateOfDeath;
            this.DateOfFuneral = value.DateOfFuneral;
            this.Father = value.Father;
            this.Mother = value.Mother;
            this.Number = value.Number;
            // The partner is stored by id only, so it is loaded again through the import/export
            // manager to fill the partner control.
            this.Partner = ImExport.ImExportManager.Manager.LoadIndividual(value.PartnerId);
        }
    }


    /// <summary>
    /// Gets or sets a value indicating whether the unknown Individual should be shown.
    /// </summary>
    public bool ShowUnknownIndividual
    {
      get
      {
        return zeigeUnbekanntePerson;
      }
      set
      {
        zeigeUnbekanntePerson = value;
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Sucht nach den in den PersonControls eingegebenen Suchdaten.
    /// </summary>
    public void PersonenSuchen()
    {
      // Resets the cached answer so the user is asked again, once, when this new search reaches
      // the result limit.
      defaultAbortSearchHandlerAnswer = null;
      PersonenSuchen(defaultAbortSearchHandler);
    }

    /// <summary>
    /// null until the user has answered the continue question during the current search; afterwards
    /// that answer is reused for every later check.
    /// </summary>
    private Boolean? defaultAbortSearchHandlerAnswer = null;
    
    /// <summary>
    /// Returns true to abort the search. Below the limit (SearchLongRunLimit, default 50) it
    /// returns false. At 50 found objects, answering No gives true and stops the search; answering
    /// Yes caches false, so at 51, 52 and so on the search goes on without asking.
    /// </summary>
    private Boolean defaultAbortSearchHandler(FuzzySearcher<Individual> sender, AbortSearchEventArgs<Individual> args)
    {
      int abortAfterItemsFound = EntryPoint.Settings.GetSetting(SettingsPaths.SearchLongRunLimit, 50);
      if (args.FoundObjects.Count >= abortAfterItemsFound)
      {
        if (defaultAbortSearchHandlerAnswer.HasValue)
        {
          return defaultAbortSearchHandlerAnswer.Value;
        }
        else
        {
          bool Result = (MessageBox.Show(System.String.Format(Messages.SearchLongRunContinue, args.FoundObjects.Count), Messages.SearchLongRunContinueTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question , MessageBoxDefaultButton.Button1) == DialogResult.No);
          defaultAbortSearchHandlerAnswer = Result;
          return Result;
        }
      }
      return false;
    }
    
    /// <summary>
    /// Only one search runs at a time; PersonenSuchen and OnFormClosing abort and join it before
    /// going on.
    /// </summary>
    System.Threading.Thread searchPeopleThread;

    /// <summary>
    /// Sucht nach den in den PersonControls eingegebenen Suchdaten.
    /// </summary>
    public void PersonenSuchen(AbortSearchEventHandler<Individual> SucheAbbrechen)
    {
      // Join waits until the aborted thread has ended, so the old and the new search never fill
      // the list together.
      if (searchPeopleThread != null && searchPeopleThread.IsAlive)
      {
        searchPeopleThread.Abort();
        searchPeopleThread.Join();
      }
      // IndividualData is read here on the calling thread, before the worker starts.
      Trace.WriteLine(String.Format(LogMessages.SearchIndividuals, this.IndividualData), ClientTraceCategories.Dialogs);
      searchPeopleThread = new System.Threading.Thread(searchForPersonsAction);
      searchPeopleThread.Name = "Searchin for People";
      // The abort handler is passed as the thread parameter and cast back in
      // searchForPersonsAction.
      searchPeopleThread.Start(SucheAbbrechen);
    }

    /// <summary>
    /// Runs on searchPeopleThread. Every list, progress-bar and status change goes through Invoke,
    /// because the controls belong to the UI thread.
    /// </summary>
    private void searchForPersonsAction(object Param)
    {
      try
      {
        AbortSearchEventHandler<Individual> SucheAbbrechen = Param as AbortSearchEventHandler<Individual>;
        int itemsFound = 0;
        this.Invoke(new EmptyEventHandler(delegate
        {
           toolStripProgressBar.Value = 0;
           toolStripStatusLabel.Text = Messages.SelectPersonDialogSearching;
           listViewPersonen.Items.Clear();
           // The list was just cleared, so the unknown-individual row has to be added again at the
           // top.
           if (this.ShowUnknownIndividual) { listViewPersonen.Items.Add(personToListViewItem(Individual.UnknownIndividual)); }
        }));
        Individual indi = null;
        // On the worker thread the controls are read on the UI thread and the template is cloned
        // there; the else branch only runs if this method is called on the UI thread itself.
        if (this.InvokeRequired)
        {
          this.Invoke(new EmptyEventHandler(delegate
          {
            indi = this.IndividualData.CloneGeneric();
          }));
        }
        else
        {
          indi = this.IndividualData;
        }
        // Results are added one by one as the search yields them; null entries are skipped and not
        // counted.
        foreach (SearchResult<Individual> ergebnis in ImExport.ImExportManager.Manager.LoadSimilarObjectsFuzzy(indi, SucheAbbrechen))
        {
          if (ergebnis != null)
          {
            itemsFound++;
            this.Invoke(new EmptyEventHandler(delegate
            {
              listViewPersonen.Items.Add(suchergebnisToListViewItem(ergebnis));
              // The bar only shows activity: with a Maximum of 100 it counts 1 to 99, then wraps
              // to 0 and starts again.
              toolStripProgressBar.Value = (toolStripProgressBar.Value + 1) % toolStripProgressBar.Maximum;
            }));
          }
        }
        this.Invoke(new EmptyEventHandler(delegate
        {
          // Filled completely at the end, whatever the wrap-around left behind.
          toolStripProgressBar.Value = toolStripProgressBar.Maximum;
          if (itemsFound == 0)
          {
            toolStripStatusLabel.Text = Messages.SelectPersonDialogNoResult;
          }
          else
          {
            toolStripStatusLabel.Text = String.Format(Messages.SelectPersonDialogResult, itemsFound);
          }
        }));
        Trace.WriteLine(String.Format(LogMessages.SearchIndividualsResult, indi, itemsFound), ClientTraceCategories.Dialogs);
      }
      catch (System.Threading.ThreadAbortException)
      {
        Trace.WriteLine(LogMessages.SearchIndividualsAborted, ClientTraceCategories.Dialogs);
      }
      catch (System.InvalidOperationException)
      {
        // BeginInvoke queues the message box on the UI thread without blocking the ending worker.
        this.BeginInvoke(new EmptyEventHandler(delegate
        {
          HyperlinkMessageBox MeldungDatenbankverbindung = new HyperlinkMessageBox(Messages.NoDBConnection, Messages.NoDBConnectionTitle, Genea.Tools.Help.HelpPages.DatabaseNotAvailable);
          MeldungDatenbankverbindung.ShowDialog();
        }));
      }
    }

    /// <summary>
    /// Builds the columns in the order of the headers: name, birth date with place, father, mother
    /// and probability. The place is appended only when AddressOfBirth is not empty.
    /// </summary>
    private ListViewItem suchergebnisToListViewItem(SearchResult<Individual> Ergebnis)
    {
      Individual p = Ergebnis.FoundObject;
      ListViewItem Result = new ListViewItem(p.Name.ToString());
      string BirthOrAddresss = p.DateOfBirth.ToString();
      if (p.AddressOfBirth != "")
      {
        BirthOrAddresss += " in " + p.AddressOfBirth;
      }
      Result.SubItems.Add(BirthOrAddresss);
      Result.SubItems.Add(p.Father.ToString());
      Result.SubItems.Add(p.Mother.ToString());
      String SpaltenText;
      // Metric float.MaxValue marks an entry made by personToListViewItem rather than by a search,
      // so its probability column stays blank; search hits show e.g. "85%".
      if (Ergebnis.Metric == System.Single.MaxValue)
      {
        SpaltenText = "";
      }
      else
      {
        SpaltenText = Ergebnis.Probability.ToString() + "%";
      }
      Result.SubItems.Add(SpaltenText);
      // The tag is what Person and Individuals read back from the selection.
      Result.Tag = Ergebnis;
      return Result;
    }

    private ListViewItem personToListViewItem(Individual P)
    {
      // Wraps a plain individual as a search result with both metric and probability
      // float.MaxValue.
      return suchergebnisToListViewItem(new SearchResult<Individual>(P, float.MaxValue, float.MaxValue));
    }
    
    #endregion

    #region EventHandler

    private void listViewPersonen_SelectedIndexChanged(object sender, EventArgs e)
    {
      // OK is only enabled while at least one row is selected.
      if (listViewPersonen.SelectedItems.Count > 0)
      {
        buttonOk.Enabled = true;
      }
      else
      {
        buttonOk.Enabled = false;
      }
    }

    private void PersonAuswahlDialog_Load(object sender, EventArgs e)
    {
      // The pre-added rows from the constructor are already in the list at this point.
      if (ShowUnknownIndividual)
      {
        listViewPersonen.Items.Add(personToListViewItem(Individual.UnknownIndividual));
      }
    }

    private void buttonPersonenSuchen_Click(object sender, EventArgs e)
    {
      // A search is refused while any parent or partner control is dirty; an error mark is shown
      // on that control instead.
      if (!checkForDirtyIndividuals())
      {
        return;
      }
      searchPersons();
    }

    private bool checkForDirtyIndividuals()
    {
      // Checked in this order: mother, partner, father; only the first dirty control is marked.
      // This method does not clear an error set by an earlier call.
      SelectPersonControl[] individualControlsToCheck = new SelectPersonControl[]{personControlMutter, personControlPartner, personControlVater};
      foreach (SelectPersonControl element in individualControlsToCheck)
      {
        if (element.IsDirty)
        {
          this.errorProviderDirtyIndividual.SetError(element, Messages.PersonDirty);
          return false;
        }
      }
      return true;
    }

    private void searchPersons()
    {
      try
      {
        // Focus moves to the list so the result can be picked right away.
        listViewPersonen.Focus();
        PersonenSuchen();
      }
      catch (System.InvalidOperationException)
      {             
        HyperlinkMessageBox MeldungDatenbankverbindung = new HyperlinkMessageBox(Messages.NoDBConnection, Messages.NoDBConnectionTitle, Genea.Tools.Help.HelpPages.DatabaseNotAvailable);
        MeldungDatenbankverbindung.ShowDialog();
      }
    }

    /// <summary>
    /// called when the Form is closing.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      // Stopping the search first keeps the worker from invoking into a form that is closing.
      if (searchPeopleThread != null && searchPeopleThread.IsAlive)
      {
        searchPeopleThread.Abort();
        searchPeopleThread.Join();
      }
      base.OnFormClosing(e);
    }

    PersonDetailForm personDetailForm;

    private void menuItemPersonDetailsZeigen_Click(object sender, EventArgs e)
    {
      // Shows the last selected person, or null if no row is selected; each click opens a new form
      // and the field keeps only the latest.
      personDetailForm = new PersonDetailForm(this.Person);
      personDetailForm.Show();
    }

    private void buttonNeuePersonEingeben_Click(object sender, EventArgs e)
    {
      neuePersonEingeben();
    }

    /// <summary>
    /// Pre-fills a new father: male, the dialog's name and, when a birth year is set (0 means
    /// none), a birth year of the child's year minus Individual.IdealAgeForGettingChildren.
    /// </summary>
    private void personControlVater_PersonWirdAusgewaehlt(object sender, PersonEventArgs e)
    {
      e.Individual.Gender = Gender.Male;
      e.Individual.Name = this.IndividualName;
      if (this.DateOfBirth.Year != 0)
      {
        e.Individual.DateOfBirth = new Date(this.DateOfBirth.Year - Individual.IdealAgeForGettingChildren);
      }
    }

    /// <summary>
    /// Pre-fills a new mother as female with the dialog's name; no birth year is derived.
    /// </summary>
    private void personControlMutter_PersonWirdAusgewaehlt(object sender, PersonEventArgs e)
    {
      e.Individual.Gender = Gender.Female;
      e.Individual.Name = this.IndividualName;
    }

    private void personControlPartner_PersonWirdAusgewaehlt(object sender, PersonEventArgs e)
    {
      // The partner gets the opposite of the dialog's gender through Gender's ! operator.
      e.Individual.Gender = !this.Gender;
      e.Individual.Name = this.IndividualName;
    }

    private void buttonOk_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void buttonAbbrechen_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void personBearbeitenDialog_Closed(object sender, FormClosedEventArgs e)
    {
      PersonDataDialog PersonBearbeitenDialog = (sender as PersonDataDialog);
      // Only a confirmed entry is saved; a cancelled one is just logged.
      if (PersonBearbeitenDialog.DialogResult == DialogResult.OK)
      {
        Individual Person = PersonBearbeitenDialog.IndividualObject;
        ImExport.ImExportManager.Manager.SaveIndividualFallback(Person, EntryPoint.MainImExporterIndex);
        ListViewItem PersonItem = personToListViewItem(Person);
        this.listViewPersonen.Items.Add(PersonItem);
        // Selecting the new row makes Person return it when the caller reads the result after OK.
        this.listViewPersonen.Items[listViewPersonen.Items.IndexOf(PersonItem)].Selected = true;
        this.DialogResult = DialogResult.OK;
        this.Close();
      }
      else
      {
        Trace.WriteLine(LogMessages.EnteringNewPersonCanceled, ClientTraceCategories.Dialogs);
      }
    }

    private void listViewPersonen_DoubleClick(object sender, EventArgs e)
    {
      // A double click on empty space, with no selection, leaves the dialog open.
      if (listViewPersonen.SelectedItems.Count > 0)
      {
        this.DialogResult = DialogResult.OK;
        this.Close();
      }
    }

    /// <summary>
    /// Löscht die Markierungen der Liste.
    /// </summary>
    public void SuchergebnisseLeeren()
    {
      // Only the selection is cleared; the rows stay.
      listViewPersonen.SelectedItems.Clear();
      buttonOk.Enabled = false;
    }

    /// <summary>
    /// Löscht die Liste.
    /// </summary>
    public void LoescheListe()
    {
      // Removes every row, including the unknown-individual row.
      listViewPersonen.Items.Clear();
    }

    /// <summary>
    /// The designer sets KeyPreview, so these shortcuts work whichever child control has focus.
    /// Each key is compared with the parsed shortcut settings, and only the first match acts.
    /// </summary>
    private void PersonAuswahlDialog_KeyDown(object sender, KeyEventArgs e)
    {
      if ( e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectFather))
      {
        personControlVater.OpenSearchDialog();
      }
      else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectMother))
      {
        personControlMutter.OpenSearchDialog();
      }
      else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.GenderMale))
      {
        geschlechtControl.SelectedGender = Gender.Male;
      }
      else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.GenderFemale))
      {
        geschlechtControl.SelectedGender = Gender.Female;
      }
      else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.EnterDate))
      {
        datumControlGeburt.Focus();
      }
      else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.EnterName))
      {
        individualnameControl1.Focus();
      }
      else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectPerson))
      {
        // The SelectPerson shortcut opens the new-person dialog, the same as
        // buttonNeuePersonEingeben.
        neuePersonEingeben();
      }
      else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.Help))
      {
        launchHelp();
      }
    }

    private void PersonAuswahlDialog_KeyUp(object sender, KeyEventArgs e)
    {
      // Return starts a search on key release; unlike the search button, this path does not run
      // checkForDirtyIndividuals.
      if (e.KeyCode == Keys.Return)
      {
        searchPersons();
      }
    }

    private void listViewPersonen_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      PersonenListeComparer Comparer = (listViewPersonen.ListViewItemSorter as PersonenListeComparer);
      // Clicking the sorted column again reverses the order; clicking another column sorts it
      // ascending. Clicking column 2 twice gives ascending, then descending.
      if (e.Column == Comparer.NrSpalte)
      {
        Comparer.Aufsteigend = !Comparer.Aufsteigend;
      }
      else
      {
        Comparer.Aufsteigend = true;
        Comparer.NrSpalte = e.Column;
      }
      listViewPersonen.Sort();
    }

    private void buttonHilfe_Click(object sender, EventArgs e)
    {
      launchHelp();
    }

    private static void launchHelp()
    {
      HelpLauncher.OpenPage(HelpPages.SelectPersonDialog);
    }
    #endregion

    #region Events

    /// <summary>
    /// Override the OnClosing method to enable the object to traces the event being fired.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnClosing(CancelEventArgs e)
    {
      base.OnClosing(e);
      // DialogResult is OK after the OK button, a double click or a saved new person; Person then
      // names the chosen individual in the log.
      if (this.DialogResult == DialogResult.OK)
      {
        Trace.WriteLine(String.Format(LogMessages.SelectingPersonFinished, this.Person), ClientTraceCategories.Dialogs);
      }
      else
      {
        Trace.WriteLine(LogMessages.SelectingPersonCanceled, ClientTraceCategories.Dialogs);
      }
    }

    /// <summary>
    /// Override the OnShown method to enable the object to traces the event being fired.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      Trace.Write(LogMessages.SelectingPerson, ClientTraceCategories.Dialogs);
    }

    #endregion
  }
}
