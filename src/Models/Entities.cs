using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace HomeShop.Models
{
    public class Login
    {
        public int Id { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public int role { get; set; }
        public virtual ICollection<Admin> Admins { get; set; }
        public virtual ICollection<Customer> Customers { get; set; }
    }

    public class Admin
    {
        public int Id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public long phone { get; set; }
        public int l_id { get; set; }
        [ForeignKey("l_id")]
        public virtual Login Login { get; set; }
    }

    public class Customer
    {
        public int Id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string address { get; set; }
        public int l_id { get; set; }
        [ForeignKey("l_id")]
        public virtual Login Login { get; set; }
    }

    public class Item
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public decimal price { get; set; }
        public int quantity { get; set; }
        public string category { get; set; }
    }

    public class Cart
    {
        public int Id { get; set; }
        public int? c_id { get; set; }
        public int item_id { get; set; }
        public decimal price { get; set; }
        public int quantity { get; set; }
        public string session { get; set; }
        [ForeignKey("item_id")]
        public virtual Item Item { get; set; }
    }

    public class order
    {
        public int Id { get; set; }
        public int c_id { get; set; }
        [ForeignKey("c_id")]
        public virtual Customer Customer { get; set; }
        public int item_id { get; set; }
        [ForeignKey("item_id")]
        public virtual Item Item { get; set; }
        public decimal price { get; set; }
        public int quantity { get; set; }
        public decimal total { get; set; }
        public int status { get; set; }
    }

    public class Contact
    {
        public int Id { get; set; }
        public int c_id { get; set; }
        public string message { get; set; }
    }
}
