#!/bin/bash
# Tests over HTTP against the site that ./run.sh test starts on a fresh database.
U=http://127.0.0.1:8080 J=$(mktemp) pass=0 fail=0
go() { curl -s -L -b $J -c $J -w '\n%{url_effective}' "$U$@"; }  # the page, then where it ended
at() { go "${@:2}" | tail -1 | grep -q "$1$"; }
sees() { go "${@:2}" | tr -d '\n ' | grep -q "$1"; }
db() { [ "$(PGPASSWORD=postgres psql -h 127.0.0.1 -U postgres -d homeshop -tAc "$1")" = "$2" ]; }
login() { at "$3" /homeShop/confirm_Login -d username=$1 -d password=$2; }
t() { if eval "$2"; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL: $1"; fi; }
t "contact link: visitor to login_pg" "at login_pg /homeShop/contact"
t "admin, company, wrong password" "login admin admin Admin/Home && login company company Company/Home && login admin x invalid_login"
t "account created" "at Customer/Home /homeShop/ActivateAccount -d name=Ann -d email=ann@x -d phone=1 -d address=Rd -d username=ann -d password=pw -d role=1"
t "customer logs in" "login ann pw Customer/Home && db 'select role from \"Logins\" where \"Id\"=3' 3"
t "checkUsername" "sees true '/homeShop/checkUsername?u_name=ann' && sees false '/homeShop/checkUsername?u_name=bob'"
go /Admin/logout >/dev/null
t "Admin/Home and addItem need a login" "at homeShop/Home /Admin/Home && at homeShop/Home /Admin/addItem -d Name=X && db 'select count(*) from \"Items\"' 0"
login admin admin
V=__RequestVerificationToken=$(go /Admin/settings | grep -o 'Token" type="hidden" value="[^"]*' | cut -d'"' -f5)
t "admin profile" "sees '<td>Admin</td>.*<td>admin@homeshop.local</td>.*<td>5550100</td>' /Admin/profile"
for f in Name:name=Boss Email:email=b@x Phn:phone=42 Name:name= Email:email= Phn:phone= U_name:username= Pass:password=; do go /Admin/update${f%%:*} -d ${f#*:} -d $V >/dev/null; done
t "settings; empty values change nothing" "sees '<td>Boss</td>.*<td>admin</td>.*<td>b@x</td>.*<td>42</td>' /Admin/settings && login admin admin"
go /Admin/updateU_name -d username=root >/dev/null; go /Admin/updatePass -d password=pw2 -d $V >/dev/null; go /Admin/updatePass -d password=pw3 >/dev/null
t "new username and password, not without the form's token" "login root pw2 Admin/Home"
for i in Tee:t_shirts Apron:cut_sew Cap:cut_sew; do go /Admin/addItem -d Name=${i%:*} -d Image=/x.png -d price=5 -d quantity=9 -d category=${i#*:} >/dev/null; done
go /Admin/updateItem -d Id=1 -d Name=Polo -d Image=/p.png -d price=12 -d quantity=3 -d category=t_shirts >/dev/null
go /Admin/deleteItem -d Id=3 >/dev/null
t "items added, updated, deleted" "sees '<td>Polo</td>.*<td>12</td>' /Items/t_shirts && sees '<td>Apron</td>' /Items/cut_sew && ! sees Cap /Items/cut_sew"
go /homeShop/Home >/dev/null
go /Items/addToCart -d id=1 -d quantity=2 >/dev/null; go /Items/addToCart -d id=2 -d quantity=4 >/dev/null
t "two lines in the cart" "sees 'Cart(2).*cancel/1.*cancel/2' /Cart/mycart"
t "cancel" "sees 'Cart(1)' /Cart/cancel/2 && db 'select item_id from \"Carts\"' 1"
t "confirmOrder and contact need a login" "at login_pg /Cart/confirmOrder && at login_pg /Contact/contact"
J=$(mktemp) go /Items/addToCart -d id=2 -d quantity=5 >/dev/null  # another visitor's cart
login ann pw
t "Customer/Home gives the cart to the customer" "db 'select item_id from \"Carts\" where c_id=1' 1"
t "order stored, cart emptied" "at Items/t_shirts /Cart/confirmOrder && db 'select c_id,item_id,price,quantity,total from orders' '1|1|12|2|24' && db 'select count(*) from \"Carts\"' 1"
t "customer profile" "sees '<td>Ann</td>.*<td>ann@x</td>' /Customer/profile"
t "message stored" "at Contact/contact /Contact/sendmsg -d message=Hi && db 'select c_id,message from \"Contacts\"' '1|Hi'"
go /Items/addToCart -d id=1 -d quantity=1 >/dev/null
t "homeShop/Home empties the cart" "sees 'Cart(0)' /homeShop/Home && db 'select count(*) from \"Carts\"' 1"
t "Company pages need a login" "at homeShop/Home /Company/Home && at homeShop/Home /Company/orders"
login company company
t "company sees orders and customers" "sees '<td>1</td><td>1</td><td>12</td><td>2</td><td>24</td>' /Company/orders && sees '<td>Ann</td>' /Company/customers"
echo "$pass passed, $fail failed"
[ $fail = 0 ]
