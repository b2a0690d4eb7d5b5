/*
 * Plain data holders for camera and image capture. One pairs Jpegger settings and capture details
 * with an optional completion callback. The other keeps image record fields as strings, with
 * defaults already set.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
	/// <summary>
	/// Starts with an empty JpeggerInformation and no callback. CaptureData stays null until the
	/// caller assigns it.
	/// </summary>
	public class JpegInfo
	{
		public JpegInfo()
		{
			Info = new JpeggerInformation();
			Callback = null;
		}
		public JpeggerInformation Info { get; set; }
		public JpeggerCameraCaptureInformation CaptureData { get; set; }
		public Action<bool> Callback { get; set; }
		public bool IsCard { get; set; }
	}
	/// <summary>
	/// Numeric-looking fields are strings that default to "0", and the text fields default to
	/// empty.
	/// </summary>
	public class CertificateImageDataModel
	{
		public CertificateImageDataModel()
		{
			Cust_Nbr = "0";
			Camera_Name = string.Empty;
			Sys_Date_Time = string.Empty;
			Blob_Id = "0";
			Flip_Flags = "0";
		}

		public string Cust_Nbr { get; set; }
		public string Camera_Name { get; set; }
		public string Sys_Date_Time { get; set; }
		public string Blob_Id { get; set; }
		public string Flip_Flags { get; set; }
	}
}
