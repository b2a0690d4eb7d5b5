/*
 * Holds the card-encoder and EzCash device settings of a local computer as bindable properties.
 * Each setter stores its value and raises a change notice that names the property through an
 * expression. There is no equality check, so reassigning the same value still notifies. The
 * constructor fills the encode-type options from the EncodeTypes enum, and Clone returns a
 * field-by-field copy.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
   public class OtherDevicesModel : ViewModelLite, ICloneable
   {
      private bool _cardEncoderAttached;
      private string _cardEncoderIpAddress;
      private int _cardEncoderIpPort;
      private EncodeTypes _encodeType;
      private bool _ezCashDirectEnabled;
      private bool _ezCashEnabled;
      private string _ezCashIpAddress;
      private int _ezCashIpPort;

      public OtherDevicesModel()
      {
         // Filled once here with wrapped EncodeTypes entries; EncodeType holds a single
         // EncodeTypes value, while this collection holds the entries offered for it.
         EncodeTypesCollection = new ObservableCollection<EnumsForBinding<EncodeTypes>>(
            EnumSupport.GetEnumForBinding<EncodeTypes>());
      }

      [Comparable]
      public bool CardEncoderAttached
      {
         get { return _cardEncoderAttached; }
         set
         {
            _cardEncoderAttached = value;
            NotifyChanged(() => CardEncoderAttached);
         }
      }

      [Comparable]
      public string CardEncoderIpAddress
      {
         get { return _cardEncoderIpAddress; }
         set
         {
            _cardEncoderIpAddress = value;
            NotifyChanged(() => CardEncoderIpAddress);
         }
      }

      [Comparable]
      public int CardEncoderIpPort
      {
         get { return _cardEncoderIpPort; }
         set
         {
            _cardEncoderIpPort = value;
            NotifyChanged(() => CardEncoderIpPort);
         }
      }

      [Comparable]
      public EncodeTypes EncodeType
      {
         get { return _encodeType; }
         set
         {
            _encodeType = value;
            NotifyChanged(() => EncodeType);
         }
      }

      /// <summary>
      /// An auto-property: replacing the collection raises no change notice, unlike the other
      /// properties, so bound lists only see items added to the instance they were given.
      /// </summary>
      public ICollection<EnumsForBinding<EncodeTypes>> EncodeTypesCollection { get; set; }

      [Comparable]
      public bool EzCashDirectEnabled
      {
         get { return _ezCashDirectEnabled; }
         set
         {
            _ezCashDirectEnabled = value;
            NotifyChanged(() => EzCashDirectEnabled);
         }
      }

      [Comparable]
      public bool EzCashEnabled
      {
         get { return _ezCashEnabled; }
         set
         {
            _ezCashEnabled = value;
            NotifyChanged(() => EzCashEnabled);
         }
      }

      [Comparable]
      public string EzCashIpAddress
      {
         get { return _ezCashIpAddress; }
         set
         {
            _ezCashIpAddress = value;
            NotifyChanged(() => EzCashIpAddress);
         }
      }

      [Comparable]
      public int EzCashIpPort
      {
         get { return _ezCashIpPort; }
         set
         {
            _ezCashIpPort = value;
            NotifyChanged(() => EzCashIpPort);
         }
      }

      public object Clone()
      {
         // Shallow copy: the clone shares EncodeTypesCollection with the original, while the
         // value-type and string settings are independent.
         return MemberwiseClone();
      }
   }
}
