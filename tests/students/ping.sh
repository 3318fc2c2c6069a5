# A student that answers every line it gets with a refused move, so the goal is checked each time.
while read line; do echo "Move(t12)"; done
