/*
 * Exposes two commands that each hand a fixed address to the operating system shell, one a web
 * page and one a mailto address. Any exception from building the Uri or launching it is discarded,
 * so the command then does nothing.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;
using DalnoRel.ViewModel;

namespace DalnoRel.ViewModel.AyudaViewModel
{
	internal class AyudaViewModel
	{
		private void AbrirForo()
		{
			try
			{
				Uri uri = new Uri("https://discourse.mcneel.com/c/plug-ins/syretix");
				Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
			}
			catch { }
		}

		/// <summary>
		/// Each read of the property builds a new RelayCommand around the method.
		/// </summary>
		public ICommand ForumCommand { get { return new RelayCommand(AbrirForo); } }

		private void EnviarListaDeDeseos()
		{
			try
			{
				Uri uri = new Uri("mailto:wishlist@plugin-feedback.example");
				Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
			}
			catch { }
		}

		public ICommand WishlistCommand { get { return new RelayCommand(EnviarListaDeDeseos); } }
	}
}
