/*
 * Company area: a home page open to any signed-in user, plus lists of all customers and all orders
 * that require role 2, the value confirm_Login sends to the company home. Each list action creates
 * its own KREntities context.
 */
using HomeShop.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace HomeShop.Controllers
{
    public class CompanyController : Controller
    {
        public ActionResult Home()
        {

            if (Session["username"] != null)
            {
                return View();
            }
            else
            {
                return Redirect("/homeShop/Home");
            }
        }
        public ActionResult customers()
        {
            KREntities db = new KREntities();
            if (!db.hasRole(Session["username"] as string, 2))
                return Redirect("/homeShop/Home");

            // Loads every customer, with no filtering or paging.
            List<Customer> customers = db.Customers.ToList();

            return View(customers);
        }

        public ActionResult orders()
        {
            KREntities db = new KREntities();
            if (!db.hasRole(Session["username"] as string, 2))
                return Redirect("/homeShop/Home");

            List<order> ord = db.orders.ToList();
            return View(ord);
        }
    }
}
