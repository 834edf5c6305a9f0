/*
 * Turns a comma-separated list of tax ids into printable labels and per-tax totals for an order.
 * Each id is looked up through TaxesM, and ids with no record are skipped. calculateTaxes adds
 * each tax's share of a tax-inclusive amount into the shared t_list, so repeated calls build up
 * running totals.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using FoxLearn.License;
using Model = POS.Model;

namespace POS.PrintingSvc
{
    public partial class OrderPrinting
    {
        private string addTaxLabels(string tl)
        {
            string taxesLabels = "";

            if (!string.IsNullOrEmpty(tl))
            {
                List<string> t_ids = tl.Split(',').ToList();

                List<string> taxes_comb = new List<string>();

                foreach (string t in t_ids)
                {
                    // An empty entry such as in "1,,2" makes Convert.ToInt32 throw a
                    // FormatException.
                    int _tid = Convert.ToInt32(t);
                    Model.Tax _taxes = new Model.TaxesM().SelectSingleRecord(_tid);
                    if (_taxes != null)
                        taxes_comb.Add(_taxes.Label);
                }

                taxesLabels = String.Join(",", taxes_comb.ToArray());
            }


            return taxesLabels;
        }

        private void calculateTaxes(string tl, string ta)
        {
            if (!string.IsNullOrEmpty(tl))
            {
                List<string> t_ids = tl.Split(',').ToList();

                // The amount already includes tax; a null ta converts to 0.
                double sub_total_taxed = Convert.ToDouble(ta);

                foreach (string t in t_ids)
                {
                    int _tid = Convert.ToInt32(t);
                    Model.Tax _taxes = new Model.TaxesM().SelectSingleRecord(Convert.ToInt32(t));
                    if (_taxes != null)
                    {
                        int index = t_list.FindIndex(x => x.Id == _tid);

                        // Takes the tax back out of the gross amount, e.g. 110 at 10% gives
                        // 110/1.1 − 110 = −10. Each tax is worked out on the full amount, not
                        // compounded.
                        double amt = sub_total_taxed / (1 + (Convert.ToDouble(_taxes.Percentage) / 100)) - sub_total_taxed;
                        amt = (-1) * amt;

                        // Merges totals per tax id across calls.
                        if (index > (-1))
                        {
                            t_list[index].totalAmount = t_list[index].totalAmount + amt;
                        } 
                        else
                        {
                            t_list.Add(new Model.ClcltdTaxes()
                            {
                                Id = _tid,
                                totalAmount = amt
                            });
                        }

                    }
                }
            }
        }
    }
}
