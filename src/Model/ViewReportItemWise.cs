/*
 * Builds an item-wise sales report from a list of orders in one pass. It merges order lines by
 * ProductId into the returned list and leaves per-payment-method totals and order-type counts on
 * the instance. Orders with isSold 1 add lines, gross and tax totals, and payment shares in
 * pmList, plus shares in dpmList or fpmList when discounted. Orders with isSold 0 feed rpmList and
 * add lines only when no order is sold. The instance fields are meaningful only after
 * PopulateItemsList returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace POS.Model
{
    /// <summary>
    /// Per-report totals filled by PopulateItemsList. Every list and discountOrdersTotalAmount is
    /// reset on each call. grossAmountOfParams and taxTotalAmount are also reset on each call.
    /// </summary>
    public class ViewReportItemWise
    {
        /// <summary>
        /// Sum of sold-order line amounts, each computed the same way as an item's TotalPrice.
        /// </summary>
        public double grossAmountOfParams { get; set; }
        /// <summary>
        /// Set only at the end of PopulateItemsList, from pmList.
        /// </summary>
        public double netAmountOfParams { get; set; }
        public string totalDineInOrders { get; set; }
        public string totalTakeAwayOrders { get; set; }
        public string totalDeliveryOrders { get; set; }
        /// <summary>
        /// Summed over orders whose Discount lies strictly between 0 and 100.
        /// </summary>
        public double discountOrdersTotalAmount { get; set; }
        public double adjustedOrdersTotalAmount { get; set; }
        public double returnedOrdersTotalAmount { get; set; }
        public double freeOrdersTotalAmount { get; set; }
        public double creditCardOrdersTotalAmount { get; set; }
        public double taxTotalAmount { get; set; }
        /// <summary>
        /// Every list here keys entries by payment method ID as a string and sums AmountValue
        /// across orders. pmList holds net payments of sold orders.
        /// </summary>
        public List<PaymentMethod> pmList { get; set; }
        /// <summary>
        /// Discount shares per method for orders with Discount strictly between 0 and 100.
        /// </summary>
        public List<PaymentMethod> dpmList { get; set; }
        public List<PaymentMethod> apmList { get; set; }
        /// <summary>
        /// Net payments per method for orders with isSold 0.
        /// </summary>
        public List<PaymentMethod> rpmList { get; set; }
        /// <summary>
        /// Line totals per method for orders with Discount exactly 100.
        /// </summary>
        public List<PaymentMethod> fpmList { get; set; }
        /// <summary>
        /// Number of orders per OrderType, across every order whatever isSold holds.
        /// </summary>
        public List<OrderType> otList { get; set; }
        /// <summary>
        /// orderList must be non-null, and each sold order's ProductsList must be non-null. An
        /// empty orderList returns an empty list, leaves every list empty and every reset total at
        /// 0, and sets netAmountOfParams to 0.
        /// </summary>
        public List<PosSaleOrderProducts> PopulateItemsList(List<POSSaleOrder> orderList)
        {
            // Holds one merged entry per ProductId. An entry copies only ID, category, name, unit
            // price, quantity and total, and keeps the unit price of the first line seen.
            var ret = new List<PosSaleOrderProducts>();
            pmList = new List<PaymentMethod>();
            dpmList = new List<PaymentMethod>();
            apmList = new List<PaymentMethod>();
            rpmList = new List<PaymentMethod>();
            fpmList = new List<PaymentMethod>();
            otList = new List<OrderType>();
            discountOrdersTotalAmount = 0;
            grossAmountOfParams = 0;
            taxTotalAmount = 0;

            foreach (var o in orderList)
            {
                if (o.isSold == 1)
                {
                    // Per-order line total, reused below by the discount and free-order branches.
                    var totalSaleOrderAmount = 0.00;
                    foreach (var _o in o.ProductsList)
                    {
                        // Equals is called on the ProductId of entries already in ret, so a null
                        // ProductId throws here.
                        var existingItemProduct = ret.FindIndex(x => x.ProductId.Equals(_o.ProductId));
                        if (existingItemProduct > -1)
                        {
                            ret[existingItemProduct].Quantity += _o.Quantity;
                            // A line amount is quantity × unit price, plus TaxAmount when tax is
                            // not in the price. For example, 2 × 50 with 15 tax not included adds
                            // 115, and with tax included adds 100.
                            ret[existingItemProduct].TotalPrice += (_o.Quantity * _o.PricePerUnit) + (_o.isTaxIncludedInPrice ? 0 : _o.TaxAmount);
                        }
                        else {
                            ret.Add(new PosSaleOrderProducts
                            {
                                ProductId = _o.ProductId,
                                CategoryId = _o.CategoryId,
                                ProductName = _o.ProductName,
                                PricePerUnit = Convert.ToDouble(_o.PricePerUnit),
                                Quantity = _o.Quantity,
                                TotalPrice = (_o.Quantity * _o.PricePerUnit) + (_o.isTaxIncludedInPrice ? 0 : _o.TaxAmount)
                            });
                        }
                        grossAmountOfParams += (_o.Quantity*_o.PricePerUnit) + (_o.isTaxIncludedInPrice ? 0 : _o.TaxAmount);
                        totalSaleOrderAmount += (_o.Quantity * _o.PricePerUnit) + (_o.isTaxIncludedInPrice ? 0 : _o.TaxAmount);
                        // TaxAmount is added whether or not it is included in the price.
                        taxTotalAmount += _o.TaxAmount;
                    }
                    // This always holds inside the isSold 1 branch, so the payment split runs for
                    // every sold order.
                    if (o.isSold > -1)
                    {
                        // An ID of 0 marks an unused slot. The chain handles first-only,
                        // second-only or both positive, so a negative ID or both IDs at 0 adds
                        // nothing to pmList. First-only example: 1000 given with 150 balance
                        // records 850.
                        if (o.FirstPaymentMethodTypeID != 0 && o.FirstPaymentMethodTypeID > 0
                            && o.SecondPaymentMethodTypeID == 0)
                        {
                            // pop pm by id
                            var pmPrimaryFindIndexResult = pmList.FindIndex(x => x.ID.Equals(o.FirstPaymentMethodTypeID.ToString()));
                            if (pmPrimaryFindIndexResult > -1)
                            {
                                // A method seen in an earlier order accumulates into the same
                                // entry, so each ID appears at most once. The entry's name comes
                                // from the first order that used it.
                                pmList[pmPrimaryFindIndexResult].AmountValue += o.AmountGivenByCustomerViaFirstPM - o.BalanceOfCustomer;
                            }
                            else
                            {
                                pmList.Add(new PaymentMethod
                                {
                                    ID = o.FirstPaymentMethodTypeID.ToString(),
                                    FullName = o.PrimaryPaymentMethodName,
                                    AmountValue = o.AmountGivenByCustomerViaFirstPM - o.BalanceOfCustomer
                                });
                            }
                        } else if (o.SecondPaymentMethodTypeID != 0 && o.SecondPaymentMethodTypeID > 0
                            && o.FirstPaymentMethodTypeID == 0) {
                            // pop pm by id
                            var pmSecondaryFindIndexResult = pmList.FindIndex(x => x.ID.Equals(o.SecondPaymentMethodTypeID.ToString()));
                            if (pmSecondaryFindIndexResult > -1)
                            {
                                // When only the second slot is used, the balance comes off that
                                // amount, the same as in the first-only case.
                                pmList[pmSecondaryFindIndexResult].AmountValue += o.AmountGivenByCustomerViaSecondPM - o.BalanceOfCustomer;
                            }
                            else
                            {
                                pmList.Add(new PaymentMethod
                                {
                                    ID = o.SecondPaymentMethodTypeID.ToString(),
                                    FullName = o.SecondaryPaymentMethodName,
                                    AmountValue = o.AmountGivenByCustomerViaSecondPM - o.BalanceOfCustomer
                                });
                            }
                        } else if (o.FirstPaymentMethodTypeID != 0 && o.FirstPaymentMethodTypeID > 0
                            && o.SecondPaymentMethodTypeID != 0 && o.SecondPaymentMethodTypeID > 0) {

                            // Both methods: tempVal reduces to AmountGivenByCustomerViaFirstPM.
                            // The balance is taken off the second share, e.g. 500 and 300 given
                            // with 50 balance record 500 and 250.
                            var pmPrimaryFindIndexResult = pmList.FindIndex(x => x.ID.Equals(o.FirstPaymentMethodTypeID.ToString()));

                            if (pmPrimaryFindIndexResult > -1)
                            {
                                var tempVal = o.AmountGivenByCustomerViaFirstPM + o.AmountGivenByCustomerViaSecondPM + o.BalanceOfCustomer;
                                tempVal -= (o.AmountGivenByCustomerViaSecondPM + o.BalanceOfCustomer);
                                pmList[pmPrimaryFindIndexResult].AmountValue += tempVal;
                            }
                            else
                            {
                                var tempVal = o.AmountGivenByCustomerViaFirstPM + o.AmountGivenByCustomerViaSecondPM + o.BalanceOfCustomer;
                                tempVal -= (o.AmountGivenByCustomerViaSecondPM + o.BalanceOfCustomer);
                                pmList.Add(new PaymentMethod
                                {
                                    ID = o.FirstPaymentMethodTypeID.ToString(),
                                    FullName = o.PrimaryPaymentMethodName,
                                    AmountValue = tempVal
                                });
                            }

                            // Reduces to AmountGivenByCustomerViaSecondPM less the balance.
                            var pmSecondaryFindIndexResult = pmList.FindIndex(x => x.ID.Equals(o.SecondPaymentMethodTypeID.ToString()));
                            if (pmSecondaryFindIndexResult > -1)
                            {
                                var tempVal = o.AmountGivenByCustomerViaFirstPM + o.AmountGivenByCustomerViaSecondPM;
                                tempVal -= (o.AmountGivenByCustomerViaFirstPM + o.BalanceOfCustomer);
                                pmList[pmSecondaryFindIndexResult].AmountValue += tempVal;
                                
                            }
                            else
                            {
                                var tempVal = o.AmountGivenByCustomerViaFirstPM + o.AmountGivenByCustomerViaSecondPM;
                                tempVal -= (o.AmountGivenByCustomerViaFirstPM + o.BalanceOfCustomer);
                                pmList.Add(new PaymentMethod
                                {
                                    ID = o.SecondPaymentMethodTypeID.ToString(),
                                    FullName = o.SecondaryPaymentMethodName,
                                    AmountValue = tempVal
                                });
                            }
                        }
                    }
                    if (o.Discount > 0 && o.Discount < 100)
                    {
                        // The discount value is the line total less the net amount paid across
                        // both slots. For example, 1000 of lines with 900 given and 0 balance adds
                        // 100. This runs whichever payment branch below matches, even when none
                        // does.
                        discountOrdersTotalAmount += totalSaleOrderAmount - (o.AmountGivenByCustomerViaFirstPM + o.AmountGivenByCustomerViaSecondPM - o.BalanceOfCustomer);
                        if (o.FirstPaymentMethodTypeID != 0 && o.FirstPaymentMethodTypeID > 0
                           && o.SecondPaymentMethodTypeID == 0)
                        {
                            // pop pm by id
                            var pmPrimaryFindIndexResult = dpmList.FindIndex(x => x.ID.Equals(o.FirstPaymentMethodTypeID.ToString()));
                            if (pmPrimaryFindIndexResult > -1)
                            {
                                // With one method the share is the line total less that method's
                                // net payment. For example, a 1000 total with 950 given and 50
                                // balance gives 100.
                                dpmList[pmPrimaryFindIndexResult].AmountValue += totalSaleOrderAmount - (o.AmountGivenByCustomerViaFirstPM - o.BalanceOfCustomer);
                            }
                            else
                            {
                                dpmList.Add(new PaymentMethod
                                {
                                    ID = o.FirstPaymentMethodTypeID.ToString(),
                                    FullName = o.PrimaryPaymentMethodName,
                                    AmountValue = totalSaleOrderAmount - (o.AmountGivenByCustomerViaFirstPM - o.BalanceOfCustomer)
                                });
                            }
                        } else if (o.SecondPaymentMethodTypeID != 0 && o.SecondPaymentMethodTypeID > 0
                            && o.FirstPaymentMethodTypeID == 0) {
                            // pop pm by id
                            var pmSecondaryFindIndexResult = dpmList.FindIndex(x => x.ID.Equals(o.SecondPaymentMethodTypeID.ToString()));
                            if (pmSecondaryFindIndexResult > -1)
                            {
                                dpmList[pmSecondaryFindIndexResult].AmountValue += totalSaleOrderAmount - (o.AmountGivenByCustomerViaSecondPM - o.BalanceOfCustomer);
                            }
                            else
                            {
                                dpmList.Add(new PaymentMethod
                                {
                                    ID = o.SecondPaymentMethodTypeID.ToString(),
                                    FullName = o.SecondaryPaymentMethodName,
                                    AmountValue = totalSaleOrderAmount - (o.AmountGivenByCustomerViaSecondPM - o.BalanceOfCustomer)
                                });
                            }
                        } else if (o.FirstPaymentMethodTypeID != 0 && o.FirstPaymentMethodTypeID > 0
                            && o.SecondPaymentMethodTypeID != 0 && o.SecondPaymentMethodTypeID > 0) {
                            // pop pm by id
                            var tempVal = o.Discount/100;
                            // With both methods the share comes from the percentage instead, split
                            // evenly. For example, Discount 10 on a 1000 total gives 0.1 × 1000 /
                            // 2 = 50 to each method.
                            var pmPrimaryFindIndexResult = dpmList.FindIndex(x => x.ID.Equals(o.FirstPaymentMethodTypeID.ToString()));
                            if (pmPrimaryFindIndexResult > -1)
                            {
                                dpmList[pmPrimaryFindIndexResult].AmountValue += tempVal * totalSaleOrderAmount / 2;
                                
                            }
                            else
                            {
                                dpmList.Add(new PaymentMethod
                                {
                                    ID = o.FirstPaymentMethodTypeID.ToString(),
                                    FullName = o.PrimaryPaymentMethodName,
                                    AmountValue = tempVal * totalSaleOrderAmount / 2
                                });
                            }
                            var pmSecondaryFindIndexResult = dpmList.FindIndex(x => x.ID.Equals(o.SecondPaymentMethodTypeID.ToString()));
                            if (pmSecondaryFindIndexResult > -1)
                            {
                                dpmList[pmSecondaryFindIndexResult].AmountValue += tempVal * totalSaleOrderAmount / 2;
                            }
                            else
                            {
                                dpmList.Add(new PaymentMethod
                                {
                                    ID = o.SecondPaymentMethodTypeID.ToString(),
                                    FullName = o.SecondaryPaymentMethodName,
                                    AmountValue = tempVal * totalSaleOrderAmount / 2
                                });
                            }
                        }
                    }
                    // Only a Discount of exactly 100 reaches here. Values above 100, or at most 0,
                    // enter neither dpmList nor fpmList.
                    if (o.Discount > 0 && o.Discount == 100)
                    {
                        if (o.FirstPaymentMethodTypeID != 0 && o.FirstPaymentMethodTypeID > 0
                            && o.SecondPaymentMethodTypeID == 0)
                        {
                            // pop pm by id
                            var pmPrimaryFindIndexResult = fpmList.FindIndex(x => x.ID.Equals(o.FirstPaymentMethodTypeID.ToString()));
                            if (pmPrimaryFindIndexResult > -1)
                            {
                                // A single method receives the whole line total, whatever was
                                // given or returned as balance.
                                fpmList[pmPrimaryFindIndexResult].AmountValue += totalSaleOrderAmount;
                            }
                            else
                            {
                                fpmList.Add(new PaymentMethod
                                {
                                    ID = o.FirstPaymentMethodTypeID.ToString(),
                                    FullName = o.PrimaryPaymentMethodName,
                                    AmountValue = totalSaleOrderAmount
                                });
                            }
                        } else if (o.SecondPaymentMethodTypeID != 0 && o.SecondPaymentMethodTypeID > 0
                            && o.FirstPaymentMethodTypeID == 0) {
                            // pop pm by id
                            var pmSecondaryFindIndexResult = fpmList.FindIndex(x => x.ID.Equals(o.SecondPaymentMethodTypeID.ToString()));
                            if (pmSecondaryFindIndexResult > -1)
                            {
                                fpmList[pmSecondaryFindIndexResult].AmountValue += totalSaleOrderAmount;
                            }
                            else
                            {
                                fpmList.Add(new PaymentMethod
                                {
                                    ID = o.SecondPaymentMethodTypeID.ToString(),
                                    FullName = o.SecondaryPaymentMethodName,
                                    AmountValue = totalSaleOrderAmount
                                });
                            }
                        } else if (o.FirstPaymentMethodTypeID != 0 && o.FirstPaymentMethodTypeID > 0
                            && o.SecondPaymentMethodTypeID != 0 && o.SecondPaymentMethodTypeID > 0) {
                            // pop pm by id
                            var pmPrimaryFindIndexResult = fpmList.FindIndex(x => x.ID.Equals(o.FirstPaymentMethodTypeID.ToString()));
                            if (pmPrimaryFindIndexResult > -1)
                            {
                                // With both methods each receives half, so 600 of lines gives 300
                                // and 300.
                                fpmList[pmPrimaryFindIndexResult].AmountValue += totalSaleOrderAmount / 2;
                            }
                            else
                            {
                                fpmList.Add(new PaymentMethod
                                {
                                    ID = o.FirstPaymentMethodTypeID.ToString(),
                                    FullName = o.PrimaryPaymentMethodName,
                                    AmountValue = totalSaleOrderAmount / 2
                                });
                            }

                            var pmSecondaryFindIndexResult = fpmList.FindIndex(x => x.ID.Equals(o.SecondPaymentMethodTypeID.ToString()));
                            if (pmSecondaryFindIndexResult > -1)
                            {
                                fpmList[pmSecondaryFindIndexResult].AmountValue += totalSaleOrderAmount / 2;
                            }
                            else
                            {
                                fpmList.Add(new PaymentMethod
                                {
                                    ID = o.SecondPaymentMethodTypeID.ToString(),
                                    FullName = o.SecondaryPaymentMethodName,
                                    AmountValue = totalSaleOrderAmount / 2
                                });
                            }
                        }
                    }
                }
                else if (o.isSold == 0)
                {
                    // Lines of these orders are added only when orderList has no order with isSold
                    // 1. The check rescans orderList for each such order.
                    if (orderList.Count(e => e.isSold == 1) == 0) {
                        foreach (var _o in o.ProductsList)
                        {
                            var existingItemProduct = ret.FindIndex(x => x.ProductId.Equals(_o.ProductId));
                            if (existingItemProduct > -1)
                            {
                                ret[existingItemProduct].Quantity += _o.Quantity;
                                // Unlike sold lines, DiscountAmount is subtracted here. For
                                // example, 2 × 50 with 15 tax not included and a 10 discount adds
                                // 105. These lines leave grossAmountOfParams and taxTotalAmount
                                // unchanged.
                                ret[existingItemProduct].TotalPrice += (_o.Quantity * _o.PricePerUnit) + (_o.isTaxIncludedInPrice ? 0 : _o.TaxAmount) - _o.DiscountAmount;

                            }
                            else
                            {
                                ret.Add(new PosSaleOrderProducts
                                {
                                    ProductId = _o.ProductId,
                                    CategoryId = _o.CategoryId,
                                    ProductName = _o.ProductName,
                                    PricePerUnit = Convert.ToDouble(_o.PricePerUnit),
                                    Quantity = _o.Quantity,
                                     TotalPrice = (_o.Quantity * _o.PricePerUnit) + (_o.isTaxIncludedInPrice ? 0 : _o.TaxAmount) - _o.DiscountAmount
                                 });
                            }
                        }
                    }
                    // Payments of isSold 0 orders go to rpmList with the same per-slot formulas as
                    // pmList, whether or not their lines were added above.
                    if (o.FirstPaymentMethodTypeID != 0 && o.FirstPaymentMethodTypeID > 0
                        && o.SecondPaymentMethodTypeID == 0)
                    {
                        // pop pm by id
                        var pmPrimaryFindIndexResult = rpmList.FindIndex(x => x.ID.Equals(o.FirstPaymentMethodTypeID.ToString()));
                        if (pmPrimaryFindIndexResult > -1)
                        {
                            rpmList[pmPrimaryFindIndexResult].AmountValue += o.AmountGivenByCustomerViaFirstPM - o.BalanceOfCustomer;
                        }
                        else
                        {
                            rpmList.Add(new PaymentMethod
                            {
                                ID = o.FirstPaymentMethodTypeID.ToString(),
                                FullName = o.PrimaryPaymentMethodName,
                                AmountValue = o.AmountGivenByCustomerViaFirstPM - o.BalanceOfCustomer
                            });
                        }
                    } else if (o.SecondPaymentMethodTypeID != 0 && o.SecondPaymentMethodTypeID > 0
                        && o.FirstPaymentMethodTypeID == 0) {
                        // pop pm by id
                        var pmSecondaryFindIndexResult = rpmList.FindIndex(x => x.ID.Equals(o.SecondPaymentMethodTypeID.ToString()));
                        if (pmSecondaryFindIndexResult > -1)
                        {
                            rpmList[pmSecondaryFindIndexResult].AmountValue += o.AmountGivenByCustomerViaSecondPM - o.BalanceOfCustomer;
                        }
                        else
                        {
                            rpmList.Add(new PaymentMethod
                            {
                                ID = o.SecondPaymentMethodTypeID.ToString(),
                                FullName = o.SecondaryPaymentMethodName,
                                AmountValue = o.AmountGivenByCustomerViaSecondPM - o.BalanceOfCustomer
                            });
                        }
                    } else if (o.FirstPaymentMethodTypeID != 0 && o.FirstPaymentMethodTypeID > 0
                        && o.SecondPaymentMethodTypeID != 0 && o.SecondPaymentMethodTypeID > 0) {
                        // pop pm by id

                        var pmPrimaryFindIndexResult = rpmList.FindIndex(x => x.ID.Equals(o.FirstPaymentMethodTypeID.ToString()));
                        if (pmPrimaryFindIndexResult > -1)
                        {
                            // As in the sold case, the first method records its given amount, and
                            // the second records its given amount less the balance.
                            var tempVal = o.AmountGivenByCustomerViaFirstPM + o.AmountGivenByCustomerViaSecondPM + o.BalanceOfCustomer;
                            tempVal -= (o.AmountGivenByCustomerViaSecondPM + o.BalanceOfCustomer);
                            rpmList[pmPrimaryFindIndexResult].AmountValue += tempVal;
                        }
                        else
                        {
                            var tempVal = o.AmountGivenByCustomerViaFirstPM + o.AmountGivenByCustomerViaSecondPM + o.BalanceOfCustomer;
                            tempVal -= (o.AmountGivenByCustomerViaSecondPM + o.BalanceOfCustomer);
                            rpmList.Add(new PaymentMethod
                            {
                                ID = o.FirstPaymentMethodTypeID.ToString(),
                                FullName = o.PrimaryPaymentMethodName,
                                AmountValue = tempVal
                            });
                        }

                        var pmSecondaryFindIndexResult = rpmList.FindIndex(x => x.ID.Equals(o.SecondPaymentMethodTypeID.ToString()));
                        if (pmSecondaryFindIndexResult > -1)
                        {
                            var tempVal = o.AmountGivenByCustomerViaFirstPM + o.AmountGivenByCustomerViaSecondPM;
                            tempVal -= (o.AmountGivenByCustomerViaFirstPM + o.BalanceOfCustomer);
                            rpmList[pmSecondaryFindIndexResult].AmountValue += tempVal;
                        }
                        else
                        {
                            var tempVal = o.AmountGivenByCustomerViaFirstPM + o.AmountGivenByCustomerViaSecondPM;
                            tempVal -= (o.AmountGivenByCustomerViaFirstPM + o.BalanceOfCustomer);
                            rpmList.Add(new PaymentMethod
                            {
                                ID = o.SecondPaymentMethodTypeID.ToString(),
                                FullName = o.SecondaryPaymentMethodName,
                                AmountValue = tempVal
                            });
                        }
                    }
                }

                // This runs for every order, including isSold values other than 0 and 1. An
                // entry's FullName comes from the first order seen with that OrderType.
                var existingItemProductForOrderType = otList.FindIndex(x => x.ID.Equals(o.OrderType.ToString()));
                if (existingItemProductForOrderType > -1)
                {
                    otList[existingItemProductForOrderType].OrderTypesCount += 1;
                }
                else
                {
                    otList.Add(new OrderType
                    {
                        ID = o.OrderType.ToString(),
                        FullName = o.OrderTypeName,
                        OrderTypesCount = 1
                    });
                }

            }
            // Reflects only sold-order payments net of balances; rpmList, dpmList and fpmList are
            // not included.
            netAmountOfParams = pmList.Sum(x => x.AmountValue);
            // Compares as numbers when both IDs parse as int, so "9" comes before "10". Otherwise
            // it uses string.Compare, under which "10" comes before "9".
            ret.Sort((x, y) => int.TryParse(x.ProductId, out int sort1) && int.TryParse(y.ProductId, out int sort2) ? sort1.CompareTo(sort2) : string.Compare(x.ProductId, y.ProductId));
            // The final order is by CategoryId, using the same rule. List.Sort is unstable, so
            // items with the same CategoryId need not keep the ProductId order from the line
            // above.
            ret.Sort((x, y) => int.TryParse(x.CategoryId, out int sort1) && int.TryParse(y.CategoryId, out int sort2) ? sort1.CompareTo(sort2) : string.Compare(x.CategoryId, y.CategoryId));
            return ret;
        }
    }
}
