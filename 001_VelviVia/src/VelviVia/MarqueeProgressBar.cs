/*
 * Shows a progress form on a background thread from construction until EndProgress is called. The
 * worker pumps window messages in a loop until cancellation is requested, then closes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.VisualStyles;

namespace VelviVia
{
	public class MarqueeProgressBar
	{
		private String _text;
		private BackgroundWorker _worker = new BackgroundWorker();
		public MarqueeProgressBar(String text)
		{
			_text = text;
			_worker.WorkerReportsProgress = false;
			_worker.WorkerSupportsCancellation = true;
			_worker.DoWork += _worker_DoWork;
			_worker.RunWorkerAsync();
		}


		private void _worker_DoWork(object sender, DoWorkEventArgs e)
		{
			System.Windows.Forms.Application.EnableVisualStyles();
			using (ProgressForm form = new ProgressForm(_text))
			{
				form.Show();
				while (!_worker.CancellationPending)
				{
					System.Windows.Forms.Application.DoEvents();
				}
				form.Close();
			}
		}

		public void EndProgress()
		{
			// This only requests cancellation; the form closes once the worker loop sees the flag.
			_worker.CancelAsync();
		}
	}
}
