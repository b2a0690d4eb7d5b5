/*
 * Decides whether two customer list entries match on Id, company, the three name parts and the
 * address fields (Address1, Address2, City, State, Zip). Fields such as Phone, Country or
 * CustomerNumber are ignored, so entries differing only there count as equal. GetHashCode mixes
 * the same ten fields, so equal entries hash alike.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using System;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    public class CustomerCheckInfoEditComparer : IEqualityComparer<CustomerListDataViewModel>
    {

        public bool Equals(CustomerListDataViewModel x, CustomerListDataViewModel y)
        {
            // Same reference, including both null, is equal before any null check.
            if(Object.ReferenceEquals(x, y)) { return true; } 

            if (x == null || y == null)
                return false;
            
            // String == is ordinal and case-sensitive, so "Main St" and "main st" differ.
            return x.Id == y.Id && x.Company == y.Company && x.FirstName == y.FirstName && x.MiddleName == y.MiddleName && x.LastName == y.LastName && x.Address1 == y.Address1 && x.Address2 == y.Address2 && x.City == y.City && x.State == y.State && x.Zip == y.Zip;
        }

        public int GetHashCode(CustomerListDataViewModel obj)
        {
            if (Object.ReferenceEquals(obj, null))
                return 0;
            
            // XOR ignores order and cancels repeats: if FirstName equals LastName, their hashes
            // XOR to 0.
            int hashId= obj.Id.GetHashCode();
            int hashcompany = obj.Company.GetHashCode();
            int hashfname = obj.FirstName.GetHashCode();
            int hashmname = obj.MiddleName.GetHashCode();
            int hashlname = obj.LastName.GetHashCode();
            int hashaddr1 = obj.Address1.GetHashCode();
            int hashaddr2 = obj.Address2.GetHashCode();
            int hashcity = obj.City.GetHashCode();
            int hashstate = obj.State.GetHashCode();
            int hashzip = obj.Zip.GetHashCode();

            //Calculate the hash code for the record.
            return hashId ^ hashcompany ^ hashfname ^ hashmname ^ hashlname ^ hashaddr1 ^ hashaddr2 ^ hashcity ^ hashstate ^ hashzip;
        }
    }
}
