# A student that solves nothing and writes each line it gets to its error stream.
while read line; do echo "got $line" >&2; done
