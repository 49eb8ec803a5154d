/*
 * Decides whether a mail message passes the search filters set on the main form. It combines up to
 * four optional checks: search text in the subject, search text in the supplied contents, search
 * text in the display-to recipients, and a delivery day inside a date range. Each ticked check box
 * adds one to a count of selected options, and each check that succeeds adds one to a count of
 * matches. The message passes when no option is ticked or when every ticked option matched, so the
 * checks are joined by AND.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Mapi;

namespace QuadeRio
{
	public partial class frmMainControl : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns true when the message should be kept. Any exception inside an option's block is
		/// swallowed after that option was already counted, so a null subject or recipient list
		/// leaves that option unmatched and the message is rejected.
		/// </summary>
		private bool IsDataExist(MapiMessage mm,string contents, DateTime DeliveryDate)
		{
			string strSubject=mm.Subject;
			string strBody=string.Empty;

			try
			{
				strBody = contents;

			}
			catch
			{}

			string strDisplayTo=string.Empty;

			try
			{
				strDisplayTo = mm.DisplayTo;
			}
			catch
			{}

			DateTime DateToUse = DeliveryDate;

			// When the passed date is the default DateTime value, the message's own
			// delivery day is used instead.
			if (DeliveryDate!=default(DateTime))
			{
				DateToUse = DeliveryDate;
			}
			else
			{
				DateToUse = mm.DeliveryTime.Date;
			}

			int SelectedOptionCount=0;
			int MatchCount=0;
			
			try
			{
				// Subject check: the text in ctxtExtension is looked for anywhere in the subject,
				// ignoring case. An empty subject or empty search text counts as no match for a
				// ticked option.
				if(cchkLocation.Checked==true)
				{
					SelectedOptionCount=SelectedOptionCount+1;

					//Replace Invalid Path Characters, which are not allowed in a File or Folder Name while saving It.
					if(strSubject.Length>0)
					{
						string str1=strSubject.Trim();
						// Matching below runs on the subject as it is, so search text may hold
						// any of these characters.
						strSubject=strSubject.Replace(':','_');
						strSubject=strSubject.Replace('*','_');
						strSubject=strSubject.Replace('?','_');
						strSubject=strSubject.Replace('>','_');
						strSubject=strSubject.Replace('<','_');
						strSubject=strSubject.Replace('|','_');
						strSubject=strSubject.Replace('"','_');
						strSubject=strSubject.Replace('\\','_');
						strSubject=strSubject.Replace('/','_');
						strSubject=strSubject.Replace('\t','_');
						strSubject=strSubject.Replace('\n','_');
					}

					string ReqData=ctxtExtension.Text.ToString();
					
					if(strSubject.Length>0)
					{
						if(ReqData.Length>0)
						{
							// The comparison reads mm.Subject, so the replaced copy in strSubject
							// only serves the length test above.
							if(mm.Subject.ToLower().IndexOf(ReqData.ToLower(),0)!=-1)
								MatchCount=MatchCount+1;
						}
					}
				}
			}
			catch
			{}

			try
			{
				// Contents check: the text in ctxtPostalcode is searched case-insensitively in the
				// contents argument, not in strBody.
				if(cchkAll.Checked==true)
				{
					SelectedOptionCount=SelectedOptionCount+1;

					//Replace Invalid Path Characters, which are not allowed in a File or Folder Name while saving It.
					if(strBody.Length>0)
					{
						strBody.Trim();
						strBody=strBody.Replace(':','_');
						strBody=strBody.Replace('*','_');
						strBody=strBody.Replace('?','_');
						strBody=strBody.Replace('>','_');
						strBody=strBody.Replace('<','_');
						strBody=strBody.Replace('|','_');
						strBody=strBody.Replace('"','_');
						strBody=strBody.Replace('\\','_');
						strBody=strBody.Replace('/','_');
						strBody=strBody.Replace('\t','_');
						strBody=strBody.Replace('\n','_');
					}

					string ReqData=ctxtPostalcode.Text.ToString();
					
					if(strBody.Length>0)
					{
						if(ReqData.Length>0)
						{
							if(contents.ToLower().IndexOf(ReqData.ToLower(),0)!=-1)
								MatchCount=MatchCount+1;
						}
					}
				}
			}
			catch
			{}

			try
			{
				// Recipient check: the text in ctxtLocation is searched case-insensitively in
				// mm.DisplayTo, and both strings must be non-empty to match.
				if(cchkPostalCode.Checked==true)
				{
					SelectedOptionCount=SelectedOptionCount+1;

					//Replace Invalid Path Characters, which are not allowed in a File or Folder Name while saving It.
					if(strDisplayTo.Length>0)
					{
						string str1=strDisplayTo.Trim();
						strDisplayTo=strDisplayTo.Replace(':','_');
						strDisplayTo=strDisplayTo.Replace('*','_');
						strDisplayTo=strDisplayTo.Replace('?','_');
						strDisplayTo=strDisplayTo.Replace('>','_');
						strDisplayTo=strDisplayTo.Replace('<','_');
						strDisplayTo=strDisplayTo.Replace('|','_');
						strDisplayTo=strDisplayTo.Replace('"','_');
						strDisplayTo=strDisplayTo.Replace('\\','_');
						strDisplayTo=strDisplayTo.Replace('/','_');
						strDisplayTo=strDisplayTo.Replace('\t','_');
						strDisplayTo=strDisplayTo.Replace('\n','_');
					}

					string ReqData=ctxtLocation.Text.ToString();
					
					if(strDisplayTo.Length>0 && ReqData.Length>0)
					{
						if(mm.DisplayTo.ToLower().IndexOf(ReqData.ToLower(),0)!=-1)
							MatchCount=MatchCount+1;
					}
				}
			}
			catch
			{}

			try
			{
				if(cchkDate.Checked==true)
				{
					SelectedOptionCount=SelectedOptionCount+1;

					DateTime SearchStartDate=cdtpStartDate.Value;
					DateTime SearchEndDate=cdtpEndDate.Value;
					// The times of day are dropped so that only whole days are compared.
					DateTime WorkingStartDate=new DateTime(SearchStartDate.Year,SearchStartDate.Month,SearchStartDate.Day);
					DateTime WorkingMessageDate=new DateTime(DateToUse.Year,DateToUse.Month,DateToUse.Day);

					int Rvalue=System.DateTime.Compare(WorkingMessageDate,WorkingStartDate);

					if(Rvalue>=0)
					{
						DateTime WorkingEndDate=new DateTime(SearchEndDate.Year,SearchEndDate.Month,SearchEndDate.Day);
						Rvalue=System.DateTime.Compare(WorkingMessageDate,WorkingEndDate);

						// The range includes the start day but excludes the end day. With start
						// day 10 and end day 12, messages on days 10 and 11 match and a message on
						// day 12 does not.
						if(Rvalue<0)
							MatchCount=MatchCount+1;
					}
				}
			}
			catch
			{}

			// With nothing ticked, every message passes.
			if(SelectedOptionCount==0)
				return true;

			// For example, three options ticked with two matches gives 3 != 2, so the message is
			// rejected.
			if (MatchCount>0 && SelectedOptionCount==MatchCount)
				return true;

			return false;
		}
	}
}
