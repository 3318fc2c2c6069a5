# A student that asks, acts and errs once each way, then reads until its input ends.
read goal
echo State
echo "Move(t07)"
echo "Set(t08, red)"
echo State
echo "Move(t13)"
echo "Move(tx)"
echo "Set(t09, green)"
echo Goal
echo Reset
echo Hello
while read line; do :; done
