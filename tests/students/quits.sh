# A student that complains on its error stream and exits.
echo "oops" >&2
