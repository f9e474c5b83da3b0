using System;

namespace Genea.ImExport.Database
{
	/// <summary>
	/// Exceção a ser levantada quando a estrutura da base de dados não é compatível com a aplicação ou requerida por uma operação.
	/// </summary>
	public class IncompatibleDatabaseStructureException :Exception
	{
		/// <summary>
		/// Construtor.
		/// </summary>
		public IncompatibleDatabaseStructureException () {}
		
		/// <summary>
		/// Construtor.
		/// </summary>		
		/// <param name="Message">Mensagem do erro.</param>
		public IncompatibleDatabaseStructureException (string Message) : base (Message)	{}
		
		/// <summary>
		/// Construtor.
		/// </summary>		
		/// <param name="Message">Mensagem do erro.</param>
		/// <param name="InnerException">Exceção que levou ao tratamento como erro interno.</param>
		public IncompatibleDatabaseStructureException (string Message, Exception InnerException) : base (Message, InnerException) {}
	}
}
