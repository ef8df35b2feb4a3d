/*
 * Prints projected report pages through a System.Drawing.Printing.PrintDocument. The constructor
 * wires the QueryPageSettings and PrintPage handlers and caches the chosen printer's paper sizes.
 * Print stores the pages, resets _index to 0 and starts the job. For each page the framework
 * raises QueryPageSettings, which picks paper size and orientation for _pages[_index], and then
 * PrintPage, which draws that page and advances _index. The shared index ties both handlers to the
 * same page, so only PrintPage may move it.
 */
using System;
using System.Drawing.Printing;

using Infragistics.Documents.Reports.Graphics ;
using Infragistics.Documents.Reports.Report.Projection ;

namespace Infragistics.Documents.Reports.Report
{
	internal class PrintManager
	{
		//----------------------------------------------------------------------------------------------------

		private Report					_report;
		
		private PrintDocument			_pd;
		private PrinterSettings.PaperSizeCollection		_paperSizes;
		
		private ProjectionPageCollection	_pages;
		private int						_index;

		//----------------------------------------------------------------------------------------------------

		public PrintManager(Report report, string printerName)
		{
			_report = report;
			
			_pd = new PrintDocument();

			// QueryPageSettings is raised before each PrintPage, so the paper for a page is chosen
			// before that page is drawn.
			_pd.QueryPageSettings += new QueryPageSettingsEventHandler(QueryPageSettings);
			_pd.PrintPage         += new PrintPageEventHandler        (PrintPage        );

			if (printerName != null)
			{
				_pd.PrinterSettings.PrinterName = printerName;
			}

			// The paper list is read after PrinterName is set, so it describes the selected
			// printer rather than the default one.
			_paperSizes = _pd.PrinterSettings.PaperSizes;
		}

		//----------------------------------------------------------------------------------------------------
		
		public void Print(ProjectionPageCollection pages)
		{
			Print(pages, true);
		}
		
		public void Print(ProjectionPageCollection pages, bool showPrintStatusDialog)
		{
			_pages = pages;
			_index = 0;
			
			// StandardPrintController prints without the progress dialog; otherwise the
			// PrintDocument keeps its default controller.
			if(!showPrintStatusDialog)
			{
				_pd.PrintController = new StandardPrintController();
			}

			_pd.Print();
		}
		
		/// <summary>
		/// Maps the report's paper preference to a PaperKind and returns the first printer paper of
		/// that kind, or null when the preference has no mapping (such as Auto or Default) or the
		/// printer lacks that kind.
		/// </summary>
		PaperSize GetPaperSize()
		{
			Infragistics.Documents.Reports.Report.Preferences.Printing.PaperSize paperSizeEnum = _report.Preferences.Printing.PaperSize;

			PaperKind	paperKind;

			switch (paperSizeEnum)
			{
				case Preferences.Printing.PaperSize.Letter:
					paperKind = PaperKind.Letter;
					break;
				case Preferences.Printing.PaperSize.Legal:
					paperKind = PaperKind.Legal;
					break;
				case Preferences.Printing.PaperSize.Tabloid:
					paperKind = PaperKind.Tabloid;
					break;
				case Preferences.Printing.PaperSize.Ledger:
					paperKind = PaperKind.Ledger;
					break;
				case Preferences.Printing.PaperSize.Statement:
					paperKind = PaperKind.Statement;
					break;
				case Preferences.Printing.PaperSize.Executive:
					paperKind = PaperKind.Executive;
					break;
				case Preferences.Printing.PaperSize.Folio:
					paperKind = PaperKind.Folio;
					break;
				case Preferences.Printing.PaperSize.Quarto:
					paperKind = PaperKind.Quarto;
					break;
				case Preferences.Printing.PaperSize.A5:
					paperKind = PaperKind.A5;
					break;
				case Preferences.Printing.PaperSize.A4:
					paperKind = PaperKind.A4;
					break;
				case Preferences.Printing.PaperSize.A3:
					paperKind = PaperKind.A3;
					break;
				default:
					return null;
			}


			foreach (PaperSize paperSize in _paperSizes)
			{
				if (paperKind == paperSize.Kind)
				{
					return paperSize;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns an exact match at once, else the smallest paper at least as large in both
		/// dimensions, ranked by the length of the excess; for an 850x1100 page, 850x1400 (excess
		/// 300) beats 1100x1700. Returns null when no paper is large enough.
		/// </summary>
		PaperSize GetPaperSize(float width, float height)
		{
			PaperSize result = null;
			double min = double.MaxValue;

			foreach (PaperSize paperSize in _paperSizes)
			{
				float dw = paperSize.Width - width;
				float dh = paperSize.Height - height;

				if (dw == 0 && dh == 0)
				{
					return paperSize;
				}

				if (dw >= 0 && dh >= 0)
				{
					double d = Math.Sqrt(dw * dw + dh * dh);
					if (min > d)
					{
						min = d;
						result = paperSize;
					}
				}
			}

			return result;
		}

		//----------------------------------------------------------------------------------------------------

		private void PrintPage(object sender, PrintPageEventArgs ev)
		{
			ProjectionPage projectionPage = _pages[_index];

			Graphics.Graphics graphics = new Graphics.Graphics(ev.Graphics);

			if (_report.Preferences.Printing.FitToMargins)
			{
				if (ev.PageSettings.Landscape)
				{
					// In landscape the printable area's height is paired with the page width and
					// its width with the page height. The area is in hundredths of an inch and is
					// converted to points; a printable width of 800 is 576 points, so a 612-point
					// page scales by about 0.94.
					float scaleX = ev.PageSettings.PrintableArea.Height*72f/100f/projectionPage.Width;
					float scaleY = ev.PageSettings.PrintableArea.Width*72f/100f/projectionPage.Height;
				
					graphics.Scale(scaleX, scaleY);
				}
				else
				{
					float scaleX = ev.PageSettings.PrintableArea.Width*72f/100f/projectionPage.Width;
					float scaleY = ev.PageSettings.PrintableArea.Height*72f/100f/projectionPage.Height;
				
					graphics.Scale(scaleX, scaleY);
				}
			}
			else
			{
				// Without fitting, the drawing shifts left and up by the hard margins, converted
				// from hundredths of an inch to points.
				float dx = -ev.PageSettings.HardMarginX*72f/100f;
				float dy = -ev.PageSettings.HardMarginY*72f/100f;
				
				graphics.Translate(dx, dy);
			}

			projectionPage.Draw(graphics);
				
			// HasMorePages keeps the events coming until the last page has been drawn.
			_index ++;
			if (_index < _pages.Count)
			{
				ev.HasMorePages = true;
			}
			else
			{
				ev.HasMorePages = false;
			}
		}

		private void QueryPageSettings(object sender, QueryPageSettingsEventArgs ev)
		{
			PaperSize paperSize = null;

			float width  = 0;
			float height = 0;

			switch (_report.Preferences.Printing.PaperSize)
			{
				case Preferences.Printing.PaperSize.Auto:
					// looking for the paper size that fits better
					ProjectionPage page = _pages[_index];
					
					// The page size is converted from points to hundredths of an inch: 612x792
					// points gives 850x1100. The shorter side is passed first, so a wide page is
					// matched against paper in portrait terms.
					width  = page.Width  * 100f / 72f;
					height = page.Height * 100f / 72f;

					if (width < height)
					{
						paperSize = GetPaperSize(width, height); 
					}
					else
					{
						paperSize = GetPaperSize(height, width); 
					}
					break;
				case Preferences.Printing.PaperSize.Default:
					break;
				default:
					// For a named size, width and height come from the printer's paper and feed
					// the Auto orientation choice below.
					paperSize = GetPaperSize();

					if (paperSize != null)
					{
						width  = paperSize.Width;
						height = paperSize.Height;
					}
					break;
			}

			ev.PageSettings.PaperSize = paperSize; 

			switch (_report.Preferences.Printing.PaperOrientation)
			{
				// The width and height computed above drive this choice; with the Default paper
				// size both stay 0, so Auto orientation ends up as portrait.
				case Preferences.Printing.PaperOrientation.Auto:
					// fit the orientation to the resulting page size
					
					if (width > height)
					{
						ev.PageSettings.Landscape = true;
					}
					else
					{
						ev.PageSettings.Landscape = false;
					}
					break;
				case Preferences.Printing.PaperOrientation.Portrait:
					ev.PageSettings.Landscape = false;
					break;
				case Preferences.Printing.PaperOrientation.Landscape:
					ev.PageSettings.Landscape = true;
					break;
				case Preferences.Printing.PaperOrientation.Default:
					// don't touch orientation
					break;
			}

			// Margins are zeroed on every page, not just once for the job.
			ev.PageSettings.Margins.Left   = 0;
			ev.PageSettings.Margins.Right  = 0;
			ev.PageSettings.Margins.Top    = 0;
			ev.PageSettings.Margins.Bottom = 0;
		}
	}
}
