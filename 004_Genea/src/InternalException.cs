using System;

namespace Genea
{
	/// <summary>
	/// Exceção a ser levantada quando detectada uma condição fora do comum, por exemplo de programação.
	/// </summary>
	public class InternalException : Exception
	{
		/// <summary>
		/// Construtor.
		/// </summary>
		public InternalException() : this("") {}
		/// <summary>
		/// Construtor.
		/// </summary>
		/// <param name="Message">Mensagem do erro.</param>
		public InternalException(string Message) : this(Message, null) {}
		/// <summary>
		/// Construtor.
		/// </summary>
		/// <param name="Message">Mensagem do erro.</param>
		/// <param name="InnerException">Exceção que levou ao tratamento como erro interno.</param>
		public InternalException(string Message, Exception InnerException) : base(Message, InnerException) {}
	}
}
