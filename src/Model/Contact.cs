/*
 * Holds one contact record as strings for data binding, plus a selection flag for lists. PImage is
 * a display-ready BitmapImage, kept separate from the string _Image. The underscore fields hold
 * the status, date, time and year as text.
 */
using System;
using System.Windows.Media.Imaging;

namespace POS.Model
{
    public class Contact
    {
        public String ID { get; set; }
        public Boolean IsSelected { get; set; }
        /// <summary>
        /// CommonUE parses this as an integer premises key, treating null or empty as 0.
        /// </summary>
        public String PremisesId { get; set; }
        public String PremisesName { get; set; }
        public String Salutation { get; set; }
        public String FirstName { get; set; }
        public String MiddleName { get; set; }
        public String LastName { get; set; }
        public String FullName { get; set; }
        public String Designation { get; set; }
        public String ContactNum { get; set; }
        public String OptlContactNum { get; set; }
        public String TinNtn { get; set; }
        public String EmailAddr { get; set; }
        public String CnicNicn { get; set; }
        public String ContactType { get; set; }
        public String Address { get; set; }
        public BitmapImage PImage { get; set; }
        public String _Image { get; set; }
        public String _Status { get; set; }
        public String _Date { get; set; }
        public String _Time { get; set; }
        public String _Year { get; set; }
    }
}
