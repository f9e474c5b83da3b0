/*
 * Base for readers of version-0 migration data. A subclass implements Load and, for every record
 * it reads, calls the protected fire method for that record type. That method writes a trace line
 * with the record and its Id under the migration category. It then hands the record, wrapped in
 * SimpleEventArgs, to that event's subscribers. Handlers attached after a record is fired don't
 * receive it.
 */
using System;
using System.Diagnostics;

namespace Genea.Tools.Migration.Version0
{
    public abstract class Version0Reader
    {
        /// <summary>
        /// Implemented by each concrete reader, which receives the MigrationStatistics instance
        /// from the caller.
        /// </summary>
        public abstract void Load(MigrationStatistics Stats);

        public event EventHandler<SimpleEventArgs<Person>> ReadPerson;
        public event EventHandler<SimpleEventArgs<Heirat>> ReadHeirat;
        public event EventHandler<SimpleEventArgs<GescannteSeite>> ReadGescannteSeite;
        public event EventHandler<SimpleEventArgs<Verweis>> ReadVerweis;
        public event EventHandler<SimpleEventArgs<Ort>> ReadOrt;

        protected void fireReadPerson(Person Person)
        {
            // The record is dereferenced for its Id before the subscriber check, so a null
            // argument throws even with no handler attached. The other fire methods do the same.
            Trace.WriteLine(String.Format(LogMessages.Version0ReaderReadPerson, Person, Person.Id), Genea.TraceCategories.Migration);
            if (ReadPerson != null)
            {
                ReadPerson(this, new SimpleEventArgs<Person>(Person));
            }
        }
        protected void fireReadHeirat(Heirat Heirat)
        {
            Trace.WriteLine(String.Format(LogMessages.Version0ReaderReadMarriage, Heirat, Heirat.Id), Genea.TraceCategories.Migration);
            if (ReadHeirat != null)
            {
                ReadHeirat(this, new SimpleEventArgs<Heirat>(Heirat));
            }
        }
        protected void fireReadGescannteSeite(GescannteSeite Seite)
        {
            Trace.WriteLine(String.Format(LogMessages.Version0ReaderReadImage, Seite, Seite.Id), Genea.TraceCategories.Migration);
            if (ReadGescannteSeite != null)
            {
                ReadGescannteSeite(this, new SimpleEventArgs<GescannteSeite>(Seite));
            }
        }
        protected void fireReadVerweis(Verweis Verweis)
        {
            Trace.WriteLine(String.Format(LogMessages.Version0ReaderReadImageLink, Verweis, Verweis.Id), Genea.TraceCategories.Migration);
            if (ReadVerweis != null)
            {
                ReadVerweis(this, new SimpleEventArgs<Verweis>(Verweis));
            }
        }
        protected void fireReadOrt(Ort Ort)
        {
            Trace.WriteLine(String.Format(LogMessages.Version0ReaderReadTown, Ort, Ort.Id), Genea.TraceCategories.Migration);
            if (ReadOrt != null)
            {
                ReadOrt(this, new SimpleEventArgs<Ort>(Ort));
            }
        }

    }
}
