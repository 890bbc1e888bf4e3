using HomeShop.Models;
using System.Linq;
using System.Web.Mvc;

namespace HomeShop.Controllers
{
    public class ItemsController : Controller
    {
        KREntities db = new KREntities();

        public ActionResult t_shirts()
        {
            return View("items", db.Items.Where(x => x.category == "t_shirts").ToList());
        }

        public ActionResult cut_sew()
        {
            return View("items", db.Items.Where(x => x.category == "cut_sew").ToList());
        }

        [HttpPost]
        public ActionResult addToCart(int id, int quantity)
        {
            Item i = db.Items.Find(id);
            db.Carts.Add(new Cart { item_id = i.Id, price = i.price, quantity = quantity, session = Session.SessionID });
            db.SaveChanges();

            Session["cart_count"] = ((Session["cart_count"] as int?) ?? 0) + 1;

            return RedirectToAction(i.category);
        }
    }
}
