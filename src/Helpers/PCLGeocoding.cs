/*
 * Turns a coordinate pair into address text using Android's Geocoder and the default locale. The
 * address lines of the first result are joined, each followed by a newline. If no result is found
 * or any exception occurs, the text is "Lon:<x> Lat:<y>".
 */
using System;
using System.Text;
using Android.Content;
using Android.Locations;

using Java.Util;

namespace IXDETIX.XamarinForms.Droid.Helpers
{
    class PCLGeocoding
    {
        public static string GetAddress(double Longitude, double Latitude)
        {
            try
            {
                Geocoder geocoder = new Geocoder(MainActivity.Context, Locale.Default);
                // The method takes longitude first, but the Geocoder takes latitude first, so the
                // arguments are swapped here. At most one result is requested.
                var addresses = geocoder.GetFromLocation(Latitude, Longitude, 1);
                if (addresses != null && addresses.Count > 0)
                {
                    StringBuilder strReturnedAddress = new StringBuilder();

                    // The address lines are gathered in a delegate passed to RunOnUiThread, and
                    // the builder is read right after that call returns.
                    MainActivity.Instance.RunOnUiThread(delegate ()
                    {
                        Address address = addresses[0];
                        // MaxAddressLineIndex is inclusive, so every line up to it is taken; line 0
                        // is used when nothing else was added.
                        for (int i = 0; i <= address.MaxAddressLineIndex; i++)
                        {
                            strReturnedAddress.Append(address.GetAddressLine(i));
                            strReturnedAddress.Append(Environment.NewLine);
                        }
                        if (strReturnedAddress.ToString() == "")
                        {
                            strReturnedAddress.Append(address.GetAddressLine(0));
                        }
                    });
                    return strReturnedAddress.ToString();
                }
                else
                {
                    // The numbers use current-culture formatting, so the decimal separator can
                    // differ by device locale.
                    return "Lon:" + Longitude.ToString() + " Lat:" + Latitude.ToString();
                }
            }
            catch (Exception)
            {
                return "Lon:" + Longitude.ToString() + " Lat:" + Latitude.ToString();
            }
        }



    }
}
