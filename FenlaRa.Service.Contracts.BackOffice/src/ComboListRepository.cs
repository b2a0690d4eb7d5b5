/*
 * Provides static lists of fixed values: versions, serial port numbers and settings, unit
 * increments, scale numbers, operators, regions, decimal choices, month names and years.
 * VersionData pairs a Version with an order number. Every call builds a new list, so a caller may
 * change what it receives without affecting later calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public static class ComboListRepository
	{
		public static List<VersionData> GetVersions()
		{
			return new List<VersionData>
			{
				new VersionData
				{
					Version = new Version("1.0.1"),
					OrderNumber = 0
				}
			};
		}

		public static List<int> GetCommPorts
		{
			get
			{
				// Port names have "COM" removed and the remainder parsed, and the results are
				// sorted as numbers, so COM10 and COM3 give 3 then 10 rather than string order. A
				// name that leaves non-digits makes Convert.ToInt32 throw FormatException.
				return SerialPort.GetPortNames().ToList().Select(port => Convert.ToInt32(port.Replace("COM", string.Empty))).OrderBy(v => v).ToList();
			}
		}

		public static List<int> GetLoyaltyTiers
		{
			get
			{
				return new List<int>() { 1,2,3};
			}
		}

        public static List<decimal> GetUnitIncrement()
        {
            return new List<decimal>()
            {
                0.1m,
                0.5m,
                1,
                2,
                5,
                20,
                50
            };
        }

		public static List<int> GetBuffer()
		{
			return new List<int>()
			{
				128,
				256,
				512,
				1024,
				2048
			};
		}

		public static List<int> GetBaudRate()
		{
			return new List<int>()
			{
				1200,
				2400,
				4800,
				9600,
				19200,
				57600
			};
		}

		public static List<string> GetDataStop()
		{
			return new List<string>
			{
				"0/0",
				"8/1",
				"8/2",
				"7/1",
				"7/2"
			};
		}

        public static List<string> GetCalendarMonths {
            get {
                // MonthNames has 13 entries for twelve-month calendars, the last an empty string,
                // so the list carries a blank thirteenth item.
                return CultureInfo.CurrentCulture.DateTimeFormat.MonthNames.ToList();
            }
        }

        public static List<string> GetValidYears {
            get {
                List<string> years = new List<string>();
                int thisYear = DateHelper.Now().Year;
                // Years run newest first, from the current year down to 1900 inclusive, as
                // strings.
                for (int year = thisYear; year >= 1900; year--) {
                    years.Add(year.ToString());
                }
                return years;
            }
        }

		public static List<int> GetScaleNo()
		{
			return new List<int> { 1, 2, 3, 4};
		}

		public static List<string> GetOperator()
		{
			return new List<string> {"+", "-", "*", "="};
		}

		public static Dictionary<string, int> GetParityDictionary()
		{
			// The values match the numeric values of System.IO.Ports.Parity, so a selected entry's
			// value can be cast to that enum.
			return new Dictionary<string, int>
			{
				{"0 None", 0},
				{"1 Odd", 1},
				{"2 Even", 2},
				{"3 Mark", 3},
				{"4 Space", 4}
			};
		}

		public static List<string> GetRegion()
		{
			return new List<string>
			{
				"United States",
				"Canada",
				"Australia",
				"Asia",
				"America",
				"Africa",
				"Europe"
			};
		}

        public static List<int> GetPopUpPricingDecimal()
        {
            return new List<int> { 2, 3, 4 };
        }

        public static List<int> GetEditDetailsByDecimal()
        {
            return new List<int> { 0, 1, 2 };
        }

	}

	public class VersionData
	{
		public VersionData()
		{
			// A parameterless Version is 0.0, so a default VersionData compares lower than the
			// 1.0.1 entry.
			Version = new Version();
			OrderNumber = 0;
		}

		public Version Version { get; set; }
		public int OrderNumber { get; set; }
	}


}
