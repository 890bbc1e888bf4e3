/*
 * Shows and settles the shopping cart, whose rows are keyed by the ASP.NET session ID rather than
 * by user, so a visitor can fill a cart before signing in. confirmOrder turns each cart row into
 * an order for the signed-in customer and then empties the cart, while cancel removes a single
 * row. Both actions keep the "cart_count" session value in step with the rows.
 */
using HomeShop.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace HomeShop.Controllers
{
    public class CartController : Controller
    {
        KREntities db = new KREntities();
        
        public ActionResult mycart()
        {
            List<Cart> cart = db.Carts.Where(x => x.session == Session.SessionID).ToList();

            return View(cart);
        }

        public ActionResult confirmOrder()
        {
            List<Cart> cart = db.Carts.Where(x => x.session == Session.SessionID).ToList();

            if (Session["username"] == null)
                return Redirect("/homeShop/login_pg");
            else
            {
                string u = Session["username"] as string;

                Customer c = db.Logins.Where(x => x.username == u).SelectMany(x => x.Customers).First();

                foreach(Cart t in cart)
                {
                    order o = new order();
                    o.c_id = c.Id;
                    o.Customer = c;
                    // The Item navigation is copied only when it is set, but item_id is copied in
                    // every case, so the order's foreign key is always filled.
                    if (t.Item != null)
                        o.Item = t.Item;
                    o.item_id = t.item_id;
                    o.price = t.price;
                    o.quantity = t.quantity;
                    // For example, a price of 250 and a quantity of 3 give a total of 750.
                    o.total = o.price * o.quantity;
                    o.status = 0;
                    db.orders.Add(o);
                }
                // All orders are saved in one call before any cart row is removed, so a failure
                // here leaves the cart as it was.
                db.SaveChanges();

                foreach(Cart t in cart)
                {
                    db.Carts.Remove(t);
                    db.SaveChanges();
                }

                Session["cart_count"] = 0;

                return Redirect("/Items/t_shirts");
            }
        }

        public ActionResult cancel(int id)
        {
            Cart cart = db.Carts.Find(id);
            db.Carts.Remove(cart);
            db.SaveChanges();

            // Decrements the count that homeShop/Home sets to 0; unboxing throws if that key was
            // never set.
            Session["cart_count"] = (int)Session["cart_count"] - 1;

            return RedirectToAction("mycart");

        }
    }
}
