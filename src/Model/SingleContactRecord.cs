/*
 * Declares an empty class with no fields, properties or methods.
 */
using System.Data.OleDb;
namespace POS.Model
{
    public class SingleContactRecord
    {
    }
}
