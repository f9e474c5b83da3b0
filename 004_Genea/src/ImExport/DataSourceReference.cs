using System;

namespace Genea.ImExport
{
    /// <summary>
    /// Referência a um registo numa fonte de dados.
    /// </summary>
    struct DataSourceReference
    {
        /// <summary>
        /// Both fields are readonly and set only by the constructor, so a reference cannot change
        /// once built.
        /// </summary>
        private readonly int imExporterId;
        private readonly long localId;

        /// <summary>
        /// Construtor.
        /// </summary>
        /// <param name="ImExporterId">ID do IM/EX na sessão.</param>
        /// <param name="LocalId">ID local.</param>
        public DataSourceReference(int ImExporterId, long LocalId)
        {
            imExporterId = ImExporterId;
            localId = LocalId;
        }

        /// <summary>
        /// ID do IM/EX na sessão.
        /// </summary>
        public int ImExporterId
        {
            get
            {
                return imExporterId;
            }
        }

        /// <summary>
        /// ID local da referência.
        /// </summary>
        public long LocalId
        {
            get
            {
                return localId;
            }
        }

        /// <summary>
        /// Conversão para string.
        /// </summary>
        /// <returns>Valor desta instância noutro formato.</returns>
        public override string ToString()
        {
            // Formats as the exporter ID, a slash, then the local ID; ImExporterId 3 with LocalId
            // 42 gives "3/42".
            return string.Format("{0}/{1}", ImExporterId, LocalId);
        }

        /// <summary>
        /// Comparação com outro objeto.
        /// </summary>
        /// <param name="obj">Objeto a comparar.</param>
        /// <returns><code>true</code> se os dois objetos forem iguais, <code>false</code> em caso contrário.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException();
            }

            // Any object that is not a DataSourceReference compares unequal, so the cast below
            // cannot fail.
            if (!(obj is DataSourceReference))
            {
                return false;
            }

            DataSourceReference d = (DataSourceReference)obj;

            if (!base.Equals(obj))
            {
                return false;
            }

            if (!ImExporterId.Equals(d.ImExporterId))
            {
                return false;
            }

            // Equality needs both IDs to match, so references with the same local ID but a
            // different exporter are unequal.
            if (!LocalId.Equals(d.LocalId))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Obtenção do HashCode.
        /// </summary>
        /// <returns>HashCode deste objeto.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
