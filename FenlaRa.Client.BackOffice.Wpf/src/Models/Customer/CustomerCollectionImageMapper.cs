using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    /// <summary>
    /// Fills in the ID face image of each listed customer that has none yet, in the background.
    /// </summary>
    public class CustomerCollectionImageMapper
    {
        public void Map(IEnumerable<CustomerListDataViewModel> customers)
        {
            foreach (var customer in customers.Where(c => c.IdImage == null).ToList())
            {
                var row = customer;
                AsyncWorker.Execute(
                    () => new ServiceHelper().Call<IBackOfficeService>(service => service.GetIdentificationFaceImage(new GetIdentificationFaceImageRequest { CustomerId = row.Id })) as GetIdentificationFaceImageResponse,
                    response =>
                    {
                        if (response == null || !response.Success || response.ImageInformation == null || response.ImageInformation.Image == null || response.ImageInformation.Image.Length == 0) return;
                        try
                        {
                            row.IdImage = Helper.GetBitmapImageFromByteArray(response.ImageInformation.Image);
                        }
                        catch (System.Exception)
                        {
                            // An image that can't be decoded leaves the default icon.
                        }
                    });
            }
        }
    }
}
