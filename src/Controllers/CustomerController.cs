/*
 * Provides the customer area's home page and profile, each locating the customer through the Login
 * row that matches the session username.
 */
using HomeShop.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace HomeShop.Controllers
{
    public class CustomerController : Controller
    {
        KREntities db = new KREntities();

        public ActionResult Home()
        {
            string s = Session["username"] as string;

            if (Session["username"] != null)
            {
                // Cart rows added under this session before sign-in are claimed on arrival by
                // setting their c_id to the signed-in customer's Id.
                List<Cart> cart = db.Carts.Where(x => x.session == Session.SessionID).ToList();
                foreach (Cart c in cart)
                {
                    // This lookup runs once for each cart row and returns the same Id every time.
                    c.c_id = db.Logins.Where(y => y.username == s).SelectMany(z => z.Customers).First().Id;
                }
                db.SaveChanges();

                return View();
            }
            else
            {
                return Redirect("/homeShop/Home");
            }
        }

        public ActionResult profile()
        {
            string uname = Session["username"] as string;
            Customer customer = db.Logins.Where(x => x.username == uname).SelectMany(x => x.Customers).First();
            return View(customer);
        }
    }
}
