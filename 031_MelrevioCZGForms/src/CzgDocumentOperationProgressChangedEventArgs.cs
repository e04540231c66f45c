/*
 * Carries one progress report for a document operation: an integer progress value and a
 * description of the current sub-operation, both fixed at construction.
 */
using System;

namespace Melrevio.CZGForms
{
	public class CzgDocumentOperationProgressChangedEventArgs : EventArgs 
	{
		private readonly int m_Progress;
		public int Progress { get { return m_Progress; } }

		public string CurrentSubOperationDescription { get { return m_CurrentSubOperationDescription; } }
		private readonly string m_CurrentSubOperationDescription = String.Empty;		

		public CzgDocumentOperationProgressChangedEventArgs() : base() 
		{
			m_CurrentSubOperationDescription = string.Empty;
		}

		/// <summary>
		/// This calls the parameterless constructor first and then overwrites the description, so a
		/// null currentOpDescription is stored as null, not as empty.
		/// </summary>
		public CzgDocumentOperationProgressChangedEventArgs(int progress, string currentOpDescription) : this()
		{
			m_Progress = progress;
			m_CurrentSubOperationDescription = currentOpDescription;
		}
	}
}
