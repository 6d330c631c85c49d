/*
 * Declares two ApplicationException subclasses, and each constructor passes a fixed message.
 */
using System;

namespace SevenZip
{
	class DataErrorException : ApplicationException
	{
		public DataErrorException() : base("Data Error") { }
	}

	class InvalidParamException : ApplicationException
	{
		public InvalidParamException() : base("Invalid Parameter") { }
	}
}
